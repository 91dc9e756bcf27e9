// Stand-in for the Unity engine's UnityEngine.RectOffset: a type only (no caller reads its edges).
namespace UnityEngine
{
    public class RectOffset
    {
    }
}
