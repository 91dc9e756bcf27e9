namespace Framework
{
    /// <summary>
    /// Reads packets off a connection; Update hands them to the client's message handler on the
    /// main thread.
    /// </summary>
    public interface IMsgReceiver
    {
        void Update();

        void Disconnect();
    }
}
