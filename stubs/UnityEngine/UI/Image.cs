// Stand-in for the Unity engine's UnityEngine.UI.Image: a Graphic that shows a sprite (nothing is drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
    }
}
