// Stand-in for the Unity engine's UnityEngine.CircleCollider2D: a circle of the given radius round the
// object's position in the XY plane.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }
}
