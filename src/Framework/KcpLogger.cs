namespace Framework
{
    /// <summary>
    /// Log of the KCP side, through CLogger (so it prints only while CLogger.enableLog is set).
    /// Callable from worker threads.
    /// </summary>
    public static class KcpLogger
    {
        public enum Level
        {
            Info,
            Statistics
        }

        public static void Log(string tag, string msg, Level level)
        {
            CLogger.Log("[" + level + "][" + tag + "] " + msg);
        }
    }
}
