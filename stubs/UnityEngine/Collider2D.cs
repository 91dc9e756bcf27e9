// Stand-in for the Unity engine's UnityEngine.Collider2D: the base of the 2D physics shapes, with its
// enabled flag. There is no physics simulation; Physics2D.Raycast tests rays against the shapes.
namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool enabled { get; set; } = true;
    }
}
