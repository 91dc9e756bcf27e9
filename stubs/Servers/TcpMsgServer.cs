// Stand-in for the game's TCP message server, on 127.0.0.1: answers every request frame with its
// reply (MsgFrames) on the same connection, one thread a connection. Dispose stops it.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
    public sealed class TcpMsgServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly Thread acceptThread;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>
        /// Listens on the port; 0 takes any free one (see Port).
        /// </summary>
        public TcpMsgServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(Accept);
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }

        public int Port { get; private set; }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                {
                    clients.Add(client);
                }
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                client.NoDelay = true;
                NetworkStream stream = client.GetStream();
                byte[] size = new byte[4];
                while (true)
                {
                    stream.ReadExactly(size, 0, 4);
                    byte[] request = new byte[Math.Max(MsgFrames.REQUEST_HEADER_SIZE, 4 + BinaryPrimitives.ReadInt32BigEndian(size))];
                    Array.Copy(size, request, 4);
                    stream.ReadExactly(request, 4, request.Length - 4);
                    stream.Write(MsgFrames.Reply(request));
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is EndOfStreamException)
            {
                // The client closed, or the server stopped.
            }
            finally
            {
                client.Close();
                lock (clients)
                {
                    clients.Remove(client);
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
            acceptThread.Join();
            lock (clients)
            {
                foreach (TcpClient client in clients.ToArray())
                {
                    client.Close();
                }
            }
        }
    }
}
