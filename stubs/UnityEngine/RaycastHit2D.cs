// Stand-in for the Unity engine's UnityEngine.RaycastHit2D: the collider Physics2D.Raycast hit (null
// when it hit nothing).
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }
}
