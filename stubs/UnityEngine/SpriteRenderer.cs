// Stand-in for the Unity engine's UnityEngine.SpriteRenderer: a Renderer for sprites that keeps its
// tint colour (nothing is drawn).
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }
}
