// Stand-in for the Unity engine's UnityEngine.UI.Image: holds the sprite it shows; nothing is drawn.
// Every point of its rectangle takes raycasts unless a subclass narrows that.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private Sprite m_OverrideSprite;

        public Sprite sprite { get; set; }

        /// <summary>
        /// Shown instead of sprite while set; reading it gives the sprite shown.
        /// </summary>
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            return true;
        }
    }
}
