// Stand-in for the Unity engine's UnityEngine.Touch: one finger on the screen in the frame, in pixels.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }
}
