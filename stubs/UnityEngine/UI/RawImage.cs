// Stand-in for the Unity engine's UnityEngine.UI.RawImage: a Graphic that shows a texture (nothing is
// drawn; the texture is stored).
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}
