// Stand-in for the Unity engine's UnityEngine.RenderSettings (the fog settings, stored only) and FogMode.
namespace UnityEngine
{
    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }

    public sealed class RenderSettings : Object
    {
        /// <summary>
        /// These fog settings are only stored, so setting them draws no fog, unlike Unity, which
        /// renders the scene's fog from them.
        /// </summary>
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;

        private RenderSettings()
        {
        }

        internal static void ResetInternal()
        {
            fog = false;
            fogMode = FogMode.ExponentialSquared;
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogDensity = 0.01f;
            fogStartDistance = 0f;
            fogEndDistance = 300f;
        }
    }
}
