// Stand-in for the Unity engine's UnityEngine.SphereCollider: a sphere shape given by its radius
// (stored only; no physics).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }
}
