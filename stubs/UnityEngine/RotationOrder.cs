// Stand-in for the Unity engine's internal UnityEngine.RotationOrder: the order Euler angles are
// applied in; only the engine's default (Z, then X, then Y) is known here.
namespace UnityEngine
{
    internal enum RotationOrder
    {
        OrderZXY
    }
}
