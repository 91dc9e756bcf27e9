// Stand-in for the Unity engine's UnityEngine.UI.Image: a Graphic that shows a sprite (nothing is drawn).
// Every point of its rectangle takes raycasts unless a subclass narrows that.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            return true;
        }
    }
}
