// Stand-in for the Unity engine's UnityEngine.Input: the mouse and touches of the current frame. There is
// no device: there are none unless the host reports them before a frame with SetFrameInputInternal or
// SimulateMouse (engine-internal, not Unity APIs); presses and releases hold for that one frame.
using System;

namespace UnityEngine
{
    public static class Input
    {
        private static int s_MouseButtonUp = -1;
        private static int s_MouseButtonDown = -1;
        private static bool s_Pressed;
        private static Vector3 s_MousePosition;
        private static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        /// <summary>
        /// True in the frame the button (0 left, 1 right, 2 middle) was released.
        /// </summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button == s_MouseButtonUp;
        }

        /// <summary>
        /// True in the frame the button went down.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button == s_MouseButtonDown;
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return s_Touches[index];
        }

        /// <summary>
        /// The input of the next frame: the mouse position, the mouse button released in it (-1 for
        /// none) and the touches.
        /// </summary>
        public static void SetFrameInputInternal(Vector3 mousePosition, int mouseButtonUp, params Touch[] touches)
        {
            s_MousePosition = mousePosition;
            s_MouseButtonUp = mouseButtonUp;
            s_Touches = touches ?? new Touch[0];
        }

        /// <summary>
        /// Moves the pointer to position and holds the left button down or lets it go; a press or a
        /// release shows in the next frame.
        /// </summary>
        public static void SimulateMouse(Vector3 position, bool pressed)
        {
            s_MousePosition = position;
            if (pressed != s_Pressed)
            {
                s_Pressed = pressed;
                if (pressed)
                {
                    s_MouseButtonDown = 0;
                }
                else
                {
                    s_MouseButtonUp = 0;
                }
            }
        }

        /// <summary>
        /// At the end of a frame: releases and touches are over; the mouse stays where it is.
        /// </summary>
        internal static void EndFrameInternal()
        {
            s_MouseButtonUp = -1;
            s_MouseButtonDown = -1;
            s_Touches = new Touch[0];
        }

        internal static void ResetInternal()
        {
            EndFrameInternal();
            s_MousePosition = Vector3.zero;
            s_Pressed = false;
        }
    }
}
