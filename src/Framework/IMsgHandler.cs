namespace Framework
{
    /// <summary>
    /// Takes a received message's fields; connType is the socket type it came on.
    /// </summary>
    public interface IMsgHandler
    {
        void Handle(short resultCode, int extId, int cmd, byte[] data, byte downTag, int connType);
    }
}
