namespace Framework
{
    /// <summary>
    /// The state of the running game, read by worker threads.
    /// </summary>
    public static class GameDevice
    {
        /// <summary>
        /// True until the application quits: MainThreadRunner sets it when it starts and clears it
        /// on quitting.
        /// </summary>
        public static volatile bool isRunning = true;
    }
}
