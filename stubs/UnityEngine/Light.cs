// Stand-in for the Unity engine's UnityEngine.Light: nothing is lit; the intensity and colour are stored.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }
}
