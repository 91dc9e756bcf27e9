// Stand-in for the Unity engine's UnityEngine.Input: the mouse, which touches drive as well (the
// first finger is the left button). No device is read: the host or a test moves and presses it with
// SimulateMouse (the stand-in's own), and a press or release shows in the next frame that runs.
namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 s_MousePosition;
        private static bool s_Pressed;
        private static int s_DownFrame = -1;
        private static int s_UpFrame = -1;

        /// <summary>
        /// Screen pixels from the bottom left.
        /// </summary>
        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        /// <summary>
        /// True during the frame the button went down (button 0 only).
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_DownFrame == Time.frameCount;
        }

        /// <summary>
        /// True during the frame the button went up (button 0 only).
        /// </summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_UpFrame == Time.frameCount;
        }

        /// <summary>
        /// Moves the pointer to position and holds the left button down or lets it go.
        /// </summary>
        public static void SimulateMouse(Vector3 position, bool pressed)
        {
            s_MousePosition = position;
            if (pressed != s_Pressed)
            {
                s_Pressed = pressed;
                if (pressed)
                {
                    s_DownFrame = Time.frameCount + 1;
                }
                else
                {
                    s_UpFrame = Time.frameCount + 1;
                }
            }
        }

        internal static void ResetInternal()
        {
            s_MousePosition = Vector3.zero;
            s_Pressed = false;
            s_DownFrame = -1;
            s_UpFrame = -1;
        }
    }
}
