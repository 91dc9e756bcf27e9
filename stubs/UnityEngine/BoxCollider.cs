// Stand-in for the Unity engine's UnityEngine.BoxCollider: a box shape given by centre and size in
// local space (stored only; no physics).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }
}
