using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Game log on top of Debug. Log and LogResource print only while enableLog is set; warnings,
    /// errors and ForceLog always print. Callable from worker threads.
    /// </summary>
    public static class CLogger
    {
        public static bool enableLog = true;
        private static readonly object _lock = new object();

        public static void Log(string msg)
        {
            Log(msg, null);
        }

        public static void Log(string msg, string color)
        {
            if (enableLog)
            {
                ForceLog(msg, color);
            }
        }

        public static void LogResource(string msg)
        {
            Log(msg, null);
        }

        public static void ForceLog(string msg, string color)
        {
            lock (_lock)
            {
                Debug.Log(color == null ? msg : "<color=" + color + ">" + msg + "</color>");
            }
        }

        public static void LogWarn(string msg)
        {
            lock (_lock)
            {
                Debug.LogWarning(msg);
            }
        }

        public static void LogError(string msg)
        {
            lock (_lock)
            {
                Debug.LogError(msg);
            }
        }
    }
}
