// Stand-in for the Unity engine's UnityEngine.UI.RawImage: holds the texture it shows and its
// material; nothing is drawn.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture { get; set; }

        public Material material { get; set; }
    }
}
