// Stand-in for the Unity engine's UnityEngine.RigidbodyInterpolation2D (stored only).
namespace UnityEngine
{
    public enum RigidbodyInterpolation2D
    {
        Extrapolate = 2
    }
}
