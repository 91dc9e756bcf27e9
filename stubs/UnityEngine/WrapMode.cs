// Stand-in for the Unity engine's UnityEngine.WrapMode, how an animation clip plays past its end.
// The game's code only casts the number a take gives into it, so no member is named here.
namespace UnityEngine
{
    public enum WrapMode
    {
    }
}
