// Stand-in for the Unity engine's UnityEngine.RigidbodyConstraints2D (stored only).
namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        FreezeRotation = 4
    }
}
