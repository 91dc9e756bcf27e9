namespace Framework
{
    /// <summary>
    /// Hears the datagrams a UdpHandle receives; called on a thread-pool thread.
    /// </summary>
    public interface IUdpListener
    {
        void UdpReceived(byte[] data);
    }
}
