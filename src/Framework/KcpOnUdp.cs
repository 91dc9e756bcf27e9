using System;
using System.Collections.Generic;
using KcpProject;

namespace Framework
{
    /// <summary>
    /// The handshake session: a KCP session with the fixed conv HANDSHAKE_CONV on a UdpHandle.
    /// Datagrams are taken in as they arrive; KcpUpdate, run by the owner's thread, sends, and
    /// hands each received payload to the listener. The listener hears OnTimeout when nothing has
    /// come back for CONNECT_TIMEOUT ms, and OnException when the session fails.
    /// </summary>
    public class KcpOnUdp : IUdpListener
    {
        /// <summary>
        /// The conv of every handshake; the server answers on the same one.
        /// </summary>
        public const int HANDSHAKE_CONV = 0;
        public const int CONNECT_TIMEOUT = 3000;

        private readonly UdpHandle udpHandle;
        private readonly KCP kcp;
        private volatile IKcpListener listener;
        private uint lastReceived;

        public KcpOnUdp(UdpHandle udpHandle)
        {
            this.udpHandle = udpHandle;
            kcp = new KCP(HANDSHAKE_CONV, (datagram, length) => udpHandle.Send(datagram, length));
            lastReceived = KCP.Now;
        }

        public void SetListener(IKcpListener listener)
        {
            this.listener = listener;
            udpHandle.SetListener(this);
        }

        /// <summary>
        /// Only silences this session. The UdpHandle keeps it as its listener until the data
        /// session takes the handle over, so that is never undone here.
        /// </summary>
        public void RemoveListener()
        {
            listener = null;
        }

        public void Connect(string host, int port)
        {
            udpHandle.Connect(host, port);
            udpHandle.Start();
            lastReceived = KCP.Now;
        }

        public void Send(ByteBuf byteBuf)
        {
            lock (kcp)
            {
                kcp.Send(byteBuf.GetReadableBytes());
            }
        }

        public int WaitSnd()
        {
            lock (kcp)
            {
                return kcp.WaitSnd();
            }
        }

        /// <summary>
        /// Negative when the session is dead.
        /// </summary>
        public int KcpUpdate()
        {
            IKcpListener current = listener;
            List<byte[]> received = new List<byte[]>();
            try
            {
                lock (kcp)
                {
                    kcp.Update();
                    if (kcp.State < 0)
                    {
                        return kcp.State;
                    }
                    byte[] data;
                    while ((data = kcp.Recv()) != null)
                    {
                        received.Add(data);
                    }
                }
                foreach (byte[] data in received)
                {
                    if (current != null)
                    {
                        current.OnReceived(this, new ByteBuf(data));
                    }
                }
                if (current != null && (int)(KCP.Now - lastReceived) > CONNECT_TIMEOUT)
                {
                    current.OnTimeout(this);
                }
            }
            catch (Exception e)
            {
                KcpLogger.Log("KcpOnUdp.KcpUpdate", e.ToString(), KcpLogger.Level.Info);
                if (current != null)
                {
                    current.OnException(this, e);
                }
            }
            return 0;
        }

        public bool IsNeedUpdate()
        {
            lock (kcp)
            {
                return kcp.Check() == 0;
            }
        }

        public void UdpReceived(byte[] data)
        {
            lock (kcp)
            {
                if (kcp.Input(data) == 0)
                {
                    lastReceived = KCP.Now;
                }
            }
        }
    }
}
