/*
 * Runs the client side of a three-step handshake over UDP that yields a KCP conversation id
 * (conv). Connect sends a one-byte REQ and starts a background thread that paces KcpUpdate calls.
 * When OnReceived gets REQ_ACK, it replies with REQ_ACK_ACK and reads the conv that follows. Once
 * the reply has been sent out, the thread moves to CONNECTED. The volatile state field is the only
 * result channel that KcpClient polls, and any negative value means failure.
 */
using System;
using System.Net.Sockets;

namespace Framework
{
    public class KcpConnector : IKcpListener
    {
        /// <summary>
        /// Written by the handshake thread and the UDP listener callbacks, and read by the polling
        /// owner, hence volatile.
        /// </summary>
        private volatile bool running;
        private volatile int state;

        private int conv;
        private int socketType = 0;

        private int port;
        private string host;
        private KcpOnUdp client;
        private Action<int, int> callFunc;


        public KcpConnector(int socketType)
        {
            conv = 0;
            running = false;
            state = KcpConnectState.IDLE;
            this.socketType = socketType;
        }

        public int GetKcpType()
        {
            return socketType;
        }

        public int GetConv()
        {
            return conv;
        }

        public int GetPort()
        {
            return port;
        }

        public string GetHost()
        {
            return host;
        }

        /// <summary>
        /// True only for the three in-flight handshake states; IDLE, CONNECTED and negative states
        /// all count as not connecting.
        /// </summary>
        public bool IsConnecting()
        {
            bool connecting = (state == KcpConnectState.REQ) || (state == KcpConnectState.REQ_ACK) || (state == KcpConnectState.REQ_ACK_ACK);
            return connecting;
        }

        public bool IsConnected()
        {
            bool connected = (state == KcpConnectState.CONNECTED);
            return connected;
        }

        public bool IsErrorOccurred()
        {
            // Covers ERROR, TIME_OUT and any negative code returned by KcpUpdate, because Run
            // stores that code as the state.
            bool errorOccurred = (state < 0);
            return errorOccurred;
        }

        public int GetState()
        {
            return state;
        }

        /// <summary>
        /// The first byte is the control command. Only REQ_ACK is acted on, and any other command
        /// is ignored after its byte is read.
        /// </summary>
        public void OnReceived(KcpOnUdp client, ByteBuf byteBuffer)
        {
            byte ctrlByte = byteBuffer.ReadByte();

            if (ctrlByte == KcpConnectCmd.IKCP_CMD_REQ_ACK)
            {
                state = KcpConnectState.REQ_ACK;

                ByteBuf ackAckBuffer = GetByteBuffer(KcpConnectCmd.IKCP_CMD_REQ_ACK_ACK);
                client.Send(ackAckBuffer);

                // The conv is read as an int that follows the control byte in the same REQ_ACK
                // message.
                conv = byteBuffer.ReadInt();

                // In this state Run waits until the REQ_ACK_ACK has left the send queue before it
                // reports CONNECTED.
                state = KcpConnectState.REQ_ACK_ACK;
            }

        }

        public void OnException(KcpOnUdp client, Exception exception)
        {
            StopAndCallback(KcpConnectState.ERROR, KcpConnectResult.FAIL, 0);
        }

        public void OnTimeout(KcpOnUdp client)
        {
            StopAndCallback(KcpConnectState.TIME_OUT, KcpConnectResult.FAIL, 0);
        }

        /// <summary>
        /// The KcpOnUdp is built over the UDP handle that UdpManager holds for this socket type,
        /// and the listener is attached before the REQ is sent so replies reach OnReceived.
        /// </summary>
        public void Connect(string host, int port, Action<int, int> callFunc = null)
        {
            this.host = host;
            this.port = port;
            this.callFunc = callFunc;

            UdpHandle udpHandle = UdpManager.Instance.GetUdpClient(socketType);

            client = new KcpOnUdp(udpHandle);

            client.SetListener(this);
            client.Connect(this.host, this.port);

            ByteBuf reqBuffer = GetByteBuffer(KcpConnectCmd.IKCP_CMD_REQ);
            client.Send(reqBuffer);

            state = KcpConnectState.REQ;

            // Start is a no-op if the thread is already running.
            Start();
        }

        public bool IsRunning()
        {
            return running;
        }

        public void Stop()
        {
            if (running)
            {
                running = false;
                try
                {
                    client.RemoveListener();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// The state is written before Stop, so a poller that sees the thread has stopped also sees
        /// the final state.
        /// </summary>
        private void StopAndCallback(int state, int result, int conv)
        {
            this.state = state;
            Stop();
            TryCallback(result, this.conv);
        }

        /// <summary>
        /// The running flag guards against a second thread; the thread is a background thread.
        /// </summary>
        public void Start()
        {
            if (!running)
            {
                running = true;
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(Run));
                thread.IsBackground = true;
                thread.Start();
            }

        }

        private void Run()
        {

            while (running)
            {

                if (state == KcpConnectState.REQ_ACK_ACK)
                {

                    // WaitSnd() == 0 means nothing is left waiting to be sent, so the REQ_ACK_ACK
                    // has been flushed before CONNECTED is reported.
                    if (client.WaitSnd() == 0)
                    {
                        StopAndCallback(KcpConnectState.CONNECTED, KcpConnectResult.SUCCESS, conv);

                        break;
                    }
                }

                DateTime frameBeginTime = DateTime.Now;
                int updateResult = client.KcpUpdate();

                if (updateResult < 0)
                {
                    // A negative KcpUpdate result becomes the state itself. For example, a result
                    // of -3 sets state to -3, so IsErrorOccurred is true.
                    StopAndCallback(updateResult, KcpConnectResult.FAIL, 0);
                    break;
                }

                // If another update is due, the loop runs again at once without waiting.
                if (client.IsNeedUpdate())
                {
                    continue;
                }

                DateTime curTime;
                // Otherwise it yields with Sleep(0) until 10 ms have passed since this pass began
                // or an update is due. For example, if KcpUpdate took 2 ms, it yields for about 8
                // ms more.
                for (curTime = DateTime.Now; (curTime - frameBeginTime).TotalMilliseconds < 10; curTime = DateTime.Now)
                {

                    if (client.IsNeedUpdate())
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(0);

                }


            }
        }

        /// <summary>
        /// Each handshake control message is a single byte that holds only the command.
        /// </summary>
        private ByteBuf GetByteBuffer(byte cmd)
        {
            byte[] buffer = new byte[] { cmd };
            ByteBuf byteBuffer = new ByteBuf(buffer);
            return byteBuffer;
        }

        private void TryCallback(int result, int conv)
        {
            if (callFunc != null)
            {
                callFunc(result, conv);
            }
        }

    }
}
