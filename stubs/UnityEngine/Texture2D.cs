// Stand-in for the Unity engine's UnityEngine.Texture2D: a size, no pixels.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }
    }
}
