// Stand-in for the game's KCP/UDP server, on 127.0.0.1. The handshake runs as a KCP session with
// conv 0 per client address: [0x46] (REQ) is answered with [0x47][int32 conv, big-endian]
// (REQ_ACK), and [0x48] (REQ_ACK_ACK) ends it. The data session then uses that conv and carries
// the request frames in and the reply frames out (MsgFrames). A data session is dropped when it
// has been idle for IDLE_TIMEOUT ms or its link is dead. One thread runs everything; Dispose
// stops it.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using KcpProject;

namespace Servers
{
    public sealed class KcpMsgServer : IDisposable
    {
        public const uint HANDSHAKE_CONV = 0;
        public const byte REQ = 0x46;
        public const byte REQ_ACK = 0x47;
        public const byte REQ_ACK_ACK = 0x48;
        public const int IDLE_TIMEOUT = 30000;

        private class Handshake
        {
            public KCP kcp;
            public IPEndPoint remote;
            public uint conv;
            public bool done;
        }

        private class Session
        {
            public KCP kcp;
            public IPEndPoint remote;
            public byte[] received = new byte[0];
            public uint lastSeen = KCP.Now;
        }

        private readonly Socket socket;
        private readonly Thread thread;
        private volatile bool running = true;
        private readonly Dictionary<IPEndPoint, Handshake> handshakes = new Dictionary<IPEndPoint, Handshake>();
        private readonly Dictionary<uint, Session> sessions = new Dictionary<uint, Session>();
        private uint nextConv = 1;

        /// <summary>
        /// Binds the port; 0 takes any free one (see Port).
        /// </summary>
        public KcpMsgServer(int port)
        {
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
            Port = ((IPEndPoint)socket.LocalEndPoint).Port;
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public int Port { get; private set; }

        private void Run()
        {
            byte[] buffer = new byte[65536];
            while (running)
            {
                try
                {
                    while (socket.Available > 0)
                    {
                        EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        int length = socket.ReceiveFrom(buffer, ref from);
                        Input(buffer[..length], (IPEndPoint)from);
                    }
                    Tick();
                    socket.Poll(10000, SelectMode.SelectRead);
                }
                catch (SocketException)
                {
                    // A reply to a client that has gone; its session idles out.
                }
            }
        }

        private void Input(byte[] datagram, IPEndPoint from)
        {
            if (datagram.Length < KCP.OVERHEAD)
            {
                return;
            }
            uint conv = KCP.GetConv(datagram);
            if (conv == HANDSHAKE_CONV)
            {
                Handshake handshake;
                if (!handshakes.TryGetValue(from, out handshake) || handshake.done)
                {
                    handshake = new Handshake { remote = from };
                    handshake.kcp = new KCP(HANDSHAKE_CONV, (d, n) => socket.SendTo(d, 0, n, SocketFlags.None, handshake.remote));
                    handshakes[from] = handshake;
                }
                handshake.kcp.Input(datagram);
                return;
            }
            Session session;
            if (sessions.TryGetValue(conv, out session))
            {
                session.remote = from;
                session.lastSeen = KCP.Now;
                session.kcp.Input(datagram);
            }
        }

        private void Tick()
        {
            foreach (Handshake handshake in new List<Handshake>(handshakes.Values))
            {
                byte[] message;
                while ((message = handshake.kcp.Recv()) != null)
                {
                    if (message[0] == REQ)
                    {
                        if (handshake.conv == 0)
                        {
                            handshake.conv = NewSession(handshake.remote);
                        }
                        byte[] ack = new byte[5];
                        ack[0] = REQ_ACK;
                        BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(ack, 1, 4), (int)handshake.conv);
                        handshake.kcp.Send(ack);
                    }
                    else if (message[0] == REQ_ACK_ACK)
                    {
                        handshake.done = true;
                    }
                }
                handshake.kcp.Update();
                if ((handshake.done && handshake.kcp.WaitSnd() == 0) || handshake.kcp.State < 0)
                {
                    handshakes.Remove(handshake.remote);
                }
            }
            foreach (KeyValuePair<uint, Session> pair in new List<KeyValuePair<uint, Session>>(sessions))
            {
                Session session = pair.Value;
                byte[] data;
                while ((data = session.kcp.Recv()) != null)
                {
                    byte[] joined = new byte[session.received.Length + data.Length];
                    Array.Copy(session.received, joined, session.received.Length);
                    Array.Copy(data, 0, joined, session.received.Length, data.Length);
                    session.received = joined;
                }
                int length;
                while ((length = MsgFrames.RequestLength(session.received, session.received.Length)) > 0)
                {
                    session.kcp.Send(MsgFrames.Reply(session.received));
                    session.received = session.received[length..];
                }
                session.kcp.Update();
                if (session.kcp.State < 0 || (int)(KCP.Now - session.lastSeen) > IDLE_TIMEOUT)
                {
                    sessions.Remove(pair.Key);
                }
            }
        }

        private uint NewSession(IPEndPoint remote)
        {
            Session session = new Session { remote = remote };
            uint conv = nextConv++;
            session.kcp = new KCP(conv, (d, n) => socket.SendTo(d, 0, n, SocketFlags.None, session.remote));
            sessions[conv] = session;
            return conv;
        }

        public void Dispose()
        {
            running = false;
            thread.Join();
            socket.Close();
        }
    }
}
