// Stand-in for the Unity engine's UnityEngine.Time. EngineLoop.RunFrame advances it by the frame time
// it is given; the real-time clock (realtimeSinceStartup) is the sum of the unscaled frame times.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_UnscaledTime;
        internal static double s_RealTime;
        internal static double s_FixedTime;
        internal static float s_DeltaTime;
        internal static float s_UnscaledDeltaTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        private static float s_TimeScale = 1f;
        private static float s_FixedDeltaTime = 0.02f;

        /// <summary>
        /// Scaled seconds since the start (the fixed-step time inside FixedUpdate).
        /// </summary>
        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }

        /// <summary>
        /// Scaled seconds of the current frame (fixedDeltaTime inside FixedUpdate).
        /// </summary>
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }

        public static float unscaledTime { get { return (float)s_UnscaledTime; } }

        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }

        public static float realtimeSinceStartup { get { return (float)s_RealTime; } }

        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value < 0.0001f ? 0.0001f : value; }
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = unscaledDelta;
            s_DeltaTime = unscaledDelta * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += unscaledDelta;
            s_RealTime += unscaledDelta;
        }

        internal static void ResetInternal()
        {
            s_Time = 0.0;
            s_UnscaledTime = 0.0;
            s_RealTime = 0.0;
            s_FixedTime = 0.0;
            s_DeltaTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
        }
    }
}
