// Stand-in for the Unity engine's UnityEngine.Application: the player's paths. The host sets the paths
// with EngineLoop.SetPaths; by default dataPath is "data" under the current directory.
using System.IO;

namespace UnityEngine
{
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
            // Unity puts the persistent and cache folders in platform-specific user and temp
            // locations, but this stub places both under dataPath, so the default dataPath "data"
            // gives "<current directory>/data/persistent" and "<current directory>/data/cache".
            s_PersistentDataPath = full + "/persistent";
            s_StreamingAssetsPath = full + "/StreamingAssets";
            s_TemporaryCachePath = full + "/cache";
        }

        public static string dataPath { get { return s_DataPath; } }

        public static string persistentDataPath { get { return s_PersistentDataPath; } }

        public static string streamingAssetsPath { get { return s_StreamingAssetsPath; } }

        public static string temporaryCachePath { get { return s_TemporaryCachePath; } }

        public static int targetFrameRate { get; set; } = -1;

        internal static void ResetInternal()
        {
            targetFrameRate = -1;
        }
    }
}
