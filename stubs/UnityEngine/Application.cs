// Stand-in for the Unity engine's UnityEngine.Application: the player's paths and platform, and Quit.
// The host sets the paths with EngineLoop.SetPaths; by default dataPath is "data" under the current
// directory. Quit only raises EngineLoop.QuitRequested; the player stops its loop on it.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LowMemoryCallback();

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        internal static bool s_QuitRequested;
        private static string s_DataPath;
        private static string s_PersistentDataPath;
        private static string s_StreamingAssetsPath;
        private static string s_TemporaryCachePath;

        static Application()
        {
            SetPathsInternal("data");
        }

        internal static void SetPathsInternal(string dataPath)
        {
            string full = Path.GetFullPath(dataPath).Replace('\\', '/').TrimEnd('/');
            s_DataPath = full;
            s_PersistentDataPath = full + "/persistent";
            s_StreamingAssetsPath = full + "/StreamingAssets";
            s_TemporaryCachePath = full + "/cache";
        }

        public static string dataPath { get { return s_DataPath; } }

        public static string persistentDataPath { get { return s_PersistentDataPath; } }

        public static string streamingAssetsPath { get { return s_StreamingAssetsPath; } }

        public static string temporaryCachePath { get { return s_TemporaryCachePath; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static bool isMobilePlatform { get { return false; } }

        public static int targetFrameRate { get; set; } = -1;

        public static string version { get { return "1.0"; } }

        public static string identifier { get { return "com.DefaultCompany.Game"; } }

        public static void Quit()
        {
            s_QuitRequested = true;
        }

        internal static void ResetInternal()
        {
            s_QuitRequested = false;
            targetFrameRate = -1;
        }
    }
}
