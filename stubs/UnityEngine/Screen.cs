// Stand-in for the Unity engine's UnityEngine.Screen: a 1280x720 window unless SetResolution changes it.
namespace UnityEngine
{
    public static class Screen
    {
        private static int s_Width = 1280;
        private static int s_Height = 720;

        public static int width { get { return s_Width; } }

        public static int height { get { return s_Height; } }

        /// <summary>
        /// A fixed 96 here, whereas Unity reports the device's DPI, or 0 when unknown.
        /// </summary>
        public static float dpi { get { return 96f; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
        }

        internal static void ResetInternal()
        {
            s_Width = 1280;
            s_Height = 720;
        }
    }
}
