namespace Framework
{
    /// <summary>
    /// Writes queued packets to a connection.
    /// </summary>
    public interface IMsgSender
    {
        void SendMsg(IMsgPacket packet);

        void Update();

        void Disconnect();
    }
}
