/*
 * Wraps a UdpClient connected to one server endpoint and passes received datagrams to an
 * IUdpListener. The expected order is Connect, then SetListener, then Start. Received re-arms
 * BeginReceive after each datagram, so one receive is always pending. Close releases the socket
 * and clears the started flag, so Connect and Start can be used again afterwards.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Framework
{
    public class UdpHandle
    {
        //键根据功能自定义,    比如电聊天服务器地址，传消息的：UDP连接等等
        public int Key { get; set; }
        /// <summary>
        /// Prevents a second Start from beginning a second receive chain.
        /// </summary>
        private bool isStarted;
        private UdpClient udpClient;
        private IPEndPoint serverAddr;
        private IUdpListener listener;

        public void Connect(string host, int port)
        {
            // IPAddress.Parse accepts only a literal address and throws FormatException for a host
            // name.
            serverAddr = new IPEndPoint(IPAddress.Parse(host), port);
            // The socket is created only on the first Connect after construction or Close, so that
            // call fixes the address family.
            if (udpClient == null)
            {
                if (serverAddr.AddressFamily == AddressFamily.InterNetworkV6)
                {

                    KcpLogger.Log("UdpHandle.Connect", "AddressFamily.InterNetworkV6 => " + serverAddr.Address.ToString(), KcpLogger.Level.Info);
                    udpClient = new UdpClient(AddressFamily.InterNetworkV6);

                }
                else
                {
                    udpClient = new UdpClient();
                }

            }

            // Setting a default remote lets Send omit the endpoint.
            udpClient.Connect(serverAddr);
        }

        public void SetListener(IUdpListener listener)
        {
            this.listener = listener;
        }

        public void RemoveListener()
        {
            this.listener = null;
        }

        #region UDP通信相关
        public void Start()
        {
            if (isStarted)
            {
                return;
            }

            // Throws NullReferenceException if Connect has not created the socket yet.
            udpClient.BeginReceive(Received, udpClient);
            isStarted = true;
        }

        //异步消息接收。
        private void Received(IAsyncResult ar)
        {
            // Runs on a thread-pool thread, so the listener is called off the Unity main thread.
            // EndReceive overwrites serverAddr with the sender's endpoint.
            // After Close, EndReceive throws and receiving ends quietly. An ICMP refusal when no
            // server listens throws too; it is skipped and receiving goes on.
            try
            {
            UdpClient udp = (UdpClient)ar.AsyncState;
            byte[] data;
            try
            {
                data = udp.EndReceive(ar, ref serverAddr);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                data = null;
            }

            // 消息传出。
            if (data != null && listener != null)
            {
                listener.UdpReceived(data);
            }
            try
            {
                // Passing the same client as state keeps the receive chain on this socket.
                udp.BeginReceive(Received, ar.AsyncState);
            }
            catch (ObjectDisposedException)
            {
            }
            }
            catch (Exception e)
            {
                CLogger.LogError("UdpHandle.Received: " + e);
            }
        }

        public void Send(byte[] dgram, int bytes)
        {
            udpClient.Send(dgram, bytes);
        }

        public void Close()
        {
            if (udpClient != null)
            {
                udpClient.Close();
                udpClient = null;

            }
            // Cleared so a later Start can begin a new receive chain.
            isStarted = false;
        }
        #endregion
    }

}
