using System;
using System.Collections.Generic;
using System.Threading;
using KcpProject;

namespace Framework
{
    /// <summary>
    /// The data session after the handshake: a KCP session with the negotiated conv on the socket
    /// type's UdpHandle, carrying the same frames as TCP (ByteMsgPacket). A worker thread runs the
    /// session and cuts the received bytes into packets; Update hands them to the message handler
    /// on the main thread, at most Throughput a frame. The handler stops running when the link is
    /// lost: a segment that is never acked, an error on the socket, or nothing received for the
    /// Timeout, when one is set.
    /// </summary>
    public class KcpHandler : IUdpListener
    {
        private readonly int socketType;
        private readonly KCP kcp;
        private readonly UdpHandle udpHandle;
        private readonly KcpStatistics statistics = new KcpStatistics();
        private readonly Queue<IMsgPacket> receiveQueue = new Queue<IMsgPacket>();
        private readonly AutoResetEvent wakeUp = new AutoResetEvent(false);
        private byte[] received = new byte[0];

        private Action<IMsgPacket, int> msgHandler;
        private int throughput;
        private volatile int timeout;
        private uint lastReceived;
        private volatile bool running;

        public KcpHandler(int socketType, int conv)
        {
            this.socketType = socketType;
            udpHandle = UdpManager.Instance.GetUdpClient(socketType);
            kcp = new KCP((uint)conv, (datagram, length) => udpHandle.Send(datagram, length));
            kcp.SegmentSent = statistics.Upload;
            kcp.SegmentAcked = statistics.Download;
        }

        public void NoDelay(int nodelay, int interval, int resend, int nc)
        {
            lock (kcp)
            {
                kcp.NoDelay(nodelay, interval, resend, nc);
            }
        }

        public void WndSize(int sndwnd, int rcvwnd)
        {
            lock (kcp)
            {
                kcp.WndSize(sndwnd, rcvwnd);
            }
        }

        public void SetMtu(int mtu)
        {
            lock (kcp)
            {
                kcp.SetMtu(mtu);
            }
        }

        public void SetMinRto(int minRto)
        {
            lock (kcp)
            {
                kcp.SetMinRto(minRto);
            }
        }

        /// <summary>
        /// Milliseconds without any datagram after which the link counts as lost; 0 never.
        /// </summary>
        public void Timeout(int timeout)
        {
            this.timeout = timeout;
        }

        public void SetThroughput(int throughput)
        {
            this.throughput = throughput;
        }

        public void SetMsgHandler(Action<IMsgPacket, int> msgHandler)
        {
            this.msgHandler = msgHandler;
        }

        public void Connect(string host, int port)
        {
            udpHandle.SetListener(this);
            udpHandle.Connect(host, port);
            udpHandle.Start();
        }

        public void Start()
        {
            lastReceived = KCP.Now;
            running = true;
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public bool IsRunning()
        {
            return running;
        }

        /// <summary>
        /// Stops and closes the socket, so the next connect of this type starts on a new one.
        /// </summary>
        public void DisConnect()
        {
            Stop();
            udpHandle.Close();
        }

        public void Stop()
        {
            running = false;
            udpHandle.RemoveListener();
            wakeUp.Set();
        }

        /// <summary>
        /// Callable from any thread; the worker sends it.
        /// </summary>
        public void SendMsg(IMsgPacket packet)
        {
            packet.Serialize();
            lock (kcp)
            {
                kcp.Send(packet.Buffer);
            }
            wakeUp.Set();
        }

        public void Update()
        {
            int count = 0;
            while (true)
            {
                IMsgPacket packet;
                lock (receiveQueue)
                {
                    if (receiveQueue.Count == 0)
                    {
                        return;
                    }
                    packet = receiveQueue.Dequeue();
                }
                try
                {
                    msgHandler(packet, socketType);
                }
                catch (Exception e)
                {
                    CLogger.LogError("KcpHandler handle error:" + e);
                }
                if (++count >= throughput)
                {
                    return;
                }
            }
        }

        public string GetStat()
        {
            return statistics.GetSerial();
        }

        public double GetStatValue(int statType, int mathType)
        {
            return statistics.GetValue(statType, mathType);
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
            wakeUp.Set();
        }

        private void Run()
        {
            while (running)
            {
                int wait;
                try
                {
                    lock (kcp)
                    {
                        kcp.Update();
                        if (kcp.State < 0)
                        {
                            LoseLink("a segment was never acked");
                            return;
                        }
                        byte[] data;
                        while ((data = kcp.Recv()) != null)
                        {
                            Append(data);
                        }
                        if (timeout > 0 && (int)(KCP.Now - lastReceived) > timeout)
                        {
                            LoseLink("nothing received for " + timeout + " ms");
                            return;
                        }
                        wait = kcp.Check();
                    }
                    CutPackets();
                }
                catch (Exception e)
                {
                    LoseLink(e.ToString());
                    return;
                }
                wakeUp.WaitOne(wait);
            }
        }

        private void LoseLink(string reason)
        {
            if (running)
            {
                KcpLogger.Log("KcpHandler", socketType + " link lost: " + reason, KcpLogger.Level.Info);
                Stop();
            }
        }

        private void Append(byte[] data)
        {
            byte[] joined = new byte[received.Length + data.Length];
            Array.Copy(received, joined, received.Length);
            Array.Copy(data, 0, joined, received.Length, data.Length);
            received = joined;
        }

        /// <summary>
        /// Cuts whole frames (as ByteMsgReceiver reads them: the size, then the rest of the
        /// header, then size + 4 - header bytes of body) off the received bytes.
        /// </summary>
        private void CutPackets()
        {
            int headerSize = ByteMsgPacket.RECEIVE_HEADER_SIZE;
            int offset = 0;
            while (received.Length - offset >= headerSize)
            {
                byte[] head = new byte[headerSize];
                Array.Copy(received, offset, head, 0, headerSize);
                IMsgPacket packet = SocketFactory.GetMsgPackage(socketType);
                packet.parseHead(head);
                int bodySize = Math.Max(0, packet.PacketSize + 4 - headerSize);
                if (received.Length - offset - headerSize < bodySize)
                {
                    break;
                }
                byte[] body = new byte[bodySize];
                Array.Copy(received, offset + headerSize, body, 0, bodySize);
                packet.Buffer = body;
                offset += headerSize + bodySize;
                lock (receiveQueue)
                {
                    receiveQueue.Enqueue(packet);
                }
            }
            if (offset > 0)
            {
                received = received[offset..];
            }
        }
    }
}
