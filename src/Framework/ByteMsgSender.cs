/*
 * Sends outgoing packets for one socket connection on a dedicated background thread. SendMsg
 * queues packets under a lock, and Run takes them off the queue in batches and writes each
 * serialized buffer to the socket taken from the ISocketClient. Disconnect clears the running
 * flag, which lets Run end and call LostConnect. While the game is running, LostConnect reports
 * the loss back to the client on the main thread one frame later and then drops every reference
 * this sender holds.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace Framework
{
    /// <summary>
    /// Takes the client's type, Version and socket once, in the constructor, so it stays tied to
    /// the connection that was current when it was built.
    /// </summary>
    public class ByteMsgSender : IMsgSender, IMsgProcesser
    {
        private ISocketClient socketClient;
        private volatile Socket socket;
        private Thread thread;
        private int socketType;
        /// <summary>
        /// Producer queue shared between callers of SendMsg and the sending thread, and guarded by
        /// locking on the queue itself.
        /// </summary>
        private Queue<IMsgPacket> sendQueue = new Queue<IMsgPacket>();
        private bool running = true;

        public ByteMsgSender(ISocketClient socketClient)
        {
            this.socketClient = socketClient;
            socketType = socketClient.GetClientType();
            // The copied Version lets SocketClient.OnLostConnect ignore loss reports from senders
            // built for an older connection.
            Version = socketClient.Version;
            socket = socketClient.GetSocket();
            // The thread starts inside the constructor, so sending begins as soon as the sender
            // exists; as a background thread it does not keep the process alive.
            thread = new Thread(new ThreadStart(Run));
            thread.IsBackground = true;
            thread.Start();
        }

        public int Version { get; set; }

        /// <summary>
        /// 是一个耗时操作
        /// </summary>
        public void Run()
        {
            // A local batch, so the lock is held only while packets are moved across and never
            // during a blocking socket Send.
            Queue<IMsgPacket> whatToSend = new Queue<IMsgPacket>();
            while (running)
            {
                // Polls the count without the lock and sleeps 1 ms when it is empty, which sets
                // the idle latency of the loop.
                if (sendQueue.Count == 0)
                {
                    Thread.Sleep(1);
                    continue;
                }
                whatToSend.Clear();
                lock (sendQueue)
                {
                    while (sendQueue.Count > 0)
                    {
                        IMsgPacket msg = sendQueue.Dequeue();
                        whatToSend.Enqueue(msg);
                    }
                }
                while (running && whatToSend.Count > 0)
                {
                    // Peek rather than Dequeue, so a packet leaves the batch only once its send
                    // has finished or it is skipped.
                    IMsgPacket packet = whatToSend.Peek();
                    packet.Serialize();
                    byte[] send_buf = packet.Buffer;
                    // A packet that serializes to nothing is logged and dropped, and the loop
                    // moves on to the next one.
                    if (send_buf == null || send_buf.Length == 0)
                    {
                        CLogger.Log("send_buf == null || send_buf.Length == 0");
                        whatToSend.Dequeue();
                        continue;
                    }

                    try
                    {
                        // Both the socket's own state and the client's Status must say connected;
                        // otherwise the send is turned into an exception.
                        if (socket != null && socket.Connected && socketClient.Status == SocketStatus.Connected)
                        {
                            var sended_cout = socket.Send(send_buf);
                            // A partial send is treated as a failure. For example, if 60 of 100
                            // bytes are sent, the error reads "60/100".
                            if (sended_cout != send_buf.Length)
                            {
                                throw new Exception(socketType + " sended_cout not enough：" + sended_cout + "/" + send_buf.Length);
                            }
                        }
                        else
                        {
                            throw new Exception(socketType + " cannot send due to connection lost");

                        }
                    }
                    catch (Exception e)
                    {
                        if (GameDevice.isRunning)
                            CLogger.LogError(socketType + " send exception:" + e);
                        // Leaves only the batch loop and running stays true, so the outer loop
                        // goes on and the unsent rest of this batch is cleared when the next batch
                        // is taken.
                        break;
                    }

                    /*******发送完成*******/
                    whatToSend.Dequeue();
                }
            }
            // Reached only after running has been set to false, through Disconnect or LostConnect.
            LostConnect();
        }

        public void SendMsg(IMsgPacket packet)
        {
            lock (sendQueue)
            {
                sendQueue.Enqueue(packet);
            }
        }

        public void Update()
        {

        }

        /// <summary>
        /// Defers DoLostConnect through RunOnMainThread and then WaitOneFrame, so the client is
        /// told on the main thread a frame later. When the game is not running it only calls
        /// Destroy, and the client is not notified.
        /// </summary>
        private void LostConnect()
        {
            running = false;
            CLogger.Log(socketType + " sender LostConnect ", "#ff0000");
            if (GameDevice.isRunning)
            {
                MainThreadRunner.Instance.RunOnMainThread(() =>
                {
                    MainThreadRunner.Instance.WaitOneFrame(() =>
                    {
                        DoLostConnect();
                    });
                });
            }
            else
            {
                Destroy();
            }
        }

        /// <summary>
        /// Notifies the owning client before dropping the references, because Destroy sets
        /// socketClient to null.
        /// </summary>
        private void DoLostConnect()
        {
            CLogger.Log(socketType + " sender DoLostConnect ", "#ff0000");
            if (socketClient != null)
            {
                socketClient.OnLostConnect(this);
            }
            Destroy();
        }

        public void Disconnect()
        {
            running = false;
        }

        private void Destroy()
        {
            socket = null;
            socketClient = null;
            thread = null;
            sendQueue = null;
        }
    }
}
