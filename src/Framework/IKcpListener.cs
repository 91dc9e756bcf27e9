using System;

namespace Framework
{
    /// <summary>
    /// Hears a KcpOnUdp session: each received payload, an error, or no answer in time.
    /// </summary>
    public interface IKcpListener
    {
        void OnReceived(KcpOnUdp client, ByteBuf byteBuffer);

        void OnException(KcpOnUdp client, Exception exception);

        void OnTimeout(KcpOnUdp client);
    }
}
