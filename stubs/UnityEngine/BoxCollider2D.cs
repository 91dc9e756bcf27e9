// Stand-in for the Unity engine's UnityEngine.BoxCollider2D: a box of the given size round the
// object's position in the XY plane (scaled with the object; rotation is not taken into account).
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }
}
