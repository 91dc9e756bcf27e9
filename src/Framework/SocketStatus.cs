namespace Framework
{
    /// <summary>
    /// State of a socket client. DisConnect comes first, so it is the default of a client's status
    /// field before anything sets it.
    /// </summary>
    public enum SocketStatus
    {
        DisConnect,
        Connecting,
        Connected
    }
}
