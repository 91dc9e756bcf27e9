namespace Framework
{
    /// <summary>
    /// A sender or receiver serving one connection of a client; Version is the client's version
    /// when it was made, so a report from an older connection can be told apart.
    /// </summary>
    public interface IMsgProcesser
    {
        int Version { get; }
    }
}
