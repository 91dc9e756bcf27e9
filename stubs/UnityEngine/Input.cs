// Stand-in for the Unity engine's UnityEngine.Input: the mouse and touches of the current frame. There is
// no device: there are none unless the host reports them with SetFrameInputInternal (engine-internal,
// not a Unity API) before a frame; they hold for that one frame.
using System;

namespace UnityEngine
{
    public static class Input
    {
        private static int s_MouseButtonUp = -1;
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
        /// At the end of a frame: releases and touches are over; the mouse stays where it is.
        /// </summary>
        internal static void EndFrameInternal()
        {
            s_MouseButtonUp = -1;
            s_Touches = new Touch[0];
        }

        internal static void ResetInternal()
        {
            EndFrameInternal();
            s_MousePosition = Vector3.zero;
        }
    }
}
