/*
 * Connects over KCP on top of UDP and adapts it to the ISocketClient contract. BeginConnect starts
 * a KcpConnector handshake that runs on its own thread, and Update, which must be polled
 * regularly, picks up the result. On success UpdateConnector builds and starts a KcpHandler with
 * the negotiated conv and reports through the connect callbacks. UpdateHandler then drives the
 * handler each tick and, once it stops running, closes the UDP socket for this type and fires the
 * disconnect callbacks. Status tracks those steps, but IsConnected and SendMsg depend only on
 * whether the handler is running.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using LuaInterface;

namespace Framework {
    internal class KcpClient : ISocketClient {
        private int socketType;
        private Action<IMsgPacket, int> msgHandler;

        /// <summary>
        /// Only one of these is normally in use at a time: the connector during the handshake, then
        /// the handler for data after it. Each is set to null once its phase ends.
        /// </summary>
        private KcpHandler kcpHandler = null;
        private KcpConnector kcpConnector = null;

        private SocketStatus status;

        private Action<int, bool> connectCallBack; //  conn_type, is_succeess
        private Action<int> disconnectCallback = null;

        //  Lua用来回调的函数
        private LuaFunction connectLuaHandler = null;
        private LuaTable connectLuaHandlerTarget = null;
        private LuaFunction disconnectLuaHandler = null;
        private LuaTable disconnectLuaHandlerTarget = null;

        public KcpClient(int socketType, Action<IMsgPacket, int> msgHandler) {
            Version = 0;
            this.socketType = socketType;
            this.msgHandler = msgHandler;

            Status = SocketStatus.DisConnect;


            // Created up front, and created again in BeginConnect if a finished handshake has
            // already cleared it.
            kcpConnector = new KcpConnector(this.socketType);
        }

        public int Version { get; set; }

        public int GetClientType() {
            return socketType;
        }

        public Action<IMsgPacket, int> MsgHandler {
            get {
                return msgHandler;
            }
        }

        public SocketStatus Status { get; set; }

        /// <summary>
        /// KCP has no TCP socket to expose, so callers must handle null here.
        /// </summary>
        public Socket GetSocket() {
            return null;
        }

        /// <summary>
        /// Returns false while a handshake is in progress or already complete. Otherwise it starts
        /// the handshake and returns true at once; success or failure arrives later through the
        /// connect callbacks from Update.
        /// </summary>
        public bool BeginConnect(string host, int port) {

            if (kcpConnector == null) {
                kcpConnector = new KcpConnector(socketType);
            }

            // A connector left idle or in an error state passes both checks and is reused for the
            // new Connect.
            bool isConnecting = kcpConnector.IsConnecting();
            if (isConnecting) {
                KcpLogger.Log("KcpClient.BeginConnect", "KcpConnector isConnecting", KcpLogger.Level.Info);
                return false;
            }

            bool isConnected = kcpConnector.IsConnected();
            if (isConnected) {
                KcpLogger.Log("KcpClient.BeginConnect", "KcpConnector isConnected", KcpLogger.Level.Info);
                return false;
            }

            kcpConnector.Connect(host, port);

            Status = SocketStatus.Connecting;
            return true;
        }

        /// <summary>
        /// Because the handler reference is dropped here, UpdateHandler later finds null and does
        /// not fire the disconnect callbacks for this call.
        /// </summary>
        public void DisConnect() {

            if (kcpHandler != null && kcpHandler.IsRunning()) {
                kcpHandler.DisConnect();
                kcpHandler = null;
            }

            Status = SocketStatus.DisConnect;

        }

        /// <summary>
        /// Depends only on a live, running handler, so it is false during the handshake even though
        /// Status is then Connecting.
        /// </summary>
        public bool IsConnected
        {

            get {
                bool isConnected = false;
                if (kcpHandler != null && kcpHandler.IsRunning()) {
                    isConnected = true;
                }

                return isConnected;
            }

        }

        /// <summary>
        /// Ignores which processor reported the loss and always marks the client disconnected and
        /// stops both the connector and the handler.
        /// </summary>
        public void OnLostConnect(IMsgProcesser whickReportLost) {
            Status = SocketStatus.DisConnect;
            Destroy();
        }


        /// <summary>
        /// Stops only parts that are still running and sets those references to null; it leaves
        /// Status alone and fires no callbacks.
        /// </summary>
        public void Destroy() {

            if (kcpConnector != null && kcpConnector.IsRunning()) {
                kcpConnector.Stop();
                kcpConnector = null;
            }

            if (kcpHandler != null && kcpHandler.IsRunning()) {
                kcpHandler.Stop();
                kcpHandler = null;
            }

        }

        /// <summary>
        /// Packets sent before the handshake finishes, or after the handler stops, are dropped
        /// without a log.
        /// </summary>
        public void SendMsg(IMsgPacket packet) {
            if (IsConnected) {
                kcpHandler.SendMsg(packet);
            }
        }

        public void SetConnectCallback(Action<int, bool> onConnect) {
            connectCallBack = onConnect;
        }

        public void SetDisConnectCallback(Action<int> onDisconnect) {
            disconnectCallback = onDisconnect;
        }

        //  lua使用
        public void SetConnectCallback(LuaFunction luaHandler, LuaTable luaHandlerTarget) {
            connectLuaHandler = luaHandler;
            connectLuaHandlerTarget = luaHandlerTarget;
        }

        //  lua使用
        public void SetDisConnectCallback(LuaFunction luaHandler, LuaTable luaHandlerTarget) {
            disconnectLuaHandler = luaHandler;
            disconnectLuaHandlerTarget = luaHandlerTarget;
        }

        /// <summary>
        /// Returns false without doing anything if a handler already exists, so a second successful
        /// handshake cannot replace a live handler.
        /// </summary>
        private bool TryCreateHandler(string host, int port, int conv, int socketType) {

            KcpLogger.Log("KcpClient.TryCreateHandler", string.Format("host:{0} | port:{1:D} | conv:{2:D} | socketType:{3:D}", host, port, conv, socketType), KcpLogger.Level.Info);

            if (kcpHandler == null) {
                kcpHandler = new KcpHandler(socketType, conv);
                // Tuning, throughput and the message handler are all set before Connect and Start,
                // so the handler runs with them from its first update.
                kcpHandler.NoDelay(1, 10, 2, 1);
                kcpHandler.WndSize(512, 512);
                // The throughput setting comes from the shared SocketMgr singleton, not from this
                // client.
                kcpHandler.SetThroughput(SingletonMonoBehaviour<SocketMgr>.Instance.Throughput);
                kcpHandler.SetMsgHandler(msgHandler);
                kcpHandler.Connect(host, port);
                kcpHandler.Start();

                Status = SocketStatus.Connected;
                return true;
            }
            return false;

        }

        /// <summary>
        /// Calls the C# callback first and then the Lua one. With a target table, that table is
        /// passed as the first Lua argument, ahead of the type and the result.
        /// </summary>
        private void InvokConnectCallBack(int socketType, bool isConnectSuccess) {
            if (connectCallBack != null) {
                connectCallBack(socketType, isConnectSuccess);
            }
            if (null == connectLuaHandler) {
                return;
            }

            if (null != connectLuaHandlerTarget) {
                connectLuaHandler.Call(connectLuaHandlerTarget, socketType, isConnectSuccess);
            }
            else {
                connectLuaHandler.Call(socketType, isConnectSuccess);
            }
        }

        private void InvokDisConnectCallBack(int socketType) {
            if (disconnectCallback != null) {
                disconnectCallback(socketType);
            }
            if (null == disconnectLuaHandler) {
                return;
            }

            if (null != disconnectLuaHandlerTarget) {
                disconnectLuaHandler.Call(disconnectLuaHandlerTarget, socketType);
            }
            else {
                disconnectLuaHandler.Call(socketType);
            }
        }

        /// <summary>
        /// The connector is checked first, so a handler created during this call is updated in the
        /// same call.
        /// </summary>
        public void Update() {

            UpdateConnector();

            UpdateHandler();

        }

        private void UpdateConnector() {
            if (kcpConnector == null) {
                return;
            }

            // Read from the connector's volatile state, which its handshake thread writes.
            bool isConnected = kcpConnector.IsConnected();
            bool isErrorOccurred = kcpConnector.IsErrorOccurred();

            if (isConnected) {

                int conv = kcpConnector.GetConv();
                int port = kcpConnector.GetPort();
                string host = kcpConnector.GetHost();

                bool isCreateSuccess = TryCreateHandler(host, port, conv, socketType);

                // If a handler already exists, the connector is kept and this check repeats on
                // every Update.
                if (isCreateSuccess) {

                    InvokConnectCallBack(socketType, true);

                    kcpConnector = null;
                }

            }else if (isErrorOccurred) {
                Status = SocketStatus.DisConnect;
                UdpManager.Instance.Close(socketType);
                InvokConnectCallBack(socketType, false);
                kcpConnector = null;
            }

        }

        private void UpdateHandler() {
            if (kcpHandler == null) {
                return;
            }

            if (kcpHandler.IsRunning()) {
                kcpHandler.Update();
            }else {
                Status = SocketStatus.DisConnect;
                UdpManager.Instance.Close(socketType);
                InvokDisConnectCallBack(socketType);
                kcpHandler = null;
            }
        }


        #region KCP

        /// <summary>
        /// Each of these setters works only on an existing handler, so calls made before the
        /// handshake finishes do nothing and TryCreateHandler's own values apply, such as windows
        /// of 512 and 512.
        /// </summary>
        public void NoDelay(int nodelay, int interval, int resend, int nc) {
            if (kcpHandler != null) {
                kcpHandler.NoDelay(nodelay, interval, resend, nc);
            }
        }

        public void SetWndSize(int sndwnd, int rcvwnd) {
            if (kcpHandler != null) {
                kcpHandler.WndSize(sndwnd, rcvwnd);
            }
        }

        public void SetTimeout(int timeout) {
            if (kcpHandler != null) {
                kcpHandler.Timeout(timeout);
            }
        }

        public void SetMtu(int mtu) {
            if (kcpHandler != null) {
                kcpHandler.SetMtu(mtu);
            }

        }

        public void SetMinRto(int minRto) {
            if (kcpHandler != null) {
                kcpHandler.SetMinRto(minRto);
            }

        }

        /// <summary>
        /// Returns an empty string, and GetStatValue returns 0, when no handler exists.
        /// </summary>
        public string GetStat() {
            string res = string.Empty;
            if (kcpHandler != null) {
                res = kcpHandler.GetStat();
            }
            return res;
        }

        public double GetStatValue(int statType, int mathType) {

            double score = 0;
            if (kcpHandler != null) {
                score = kcpHandler.GetStatValue(statType, mathType);
            }
            return score;
        }
        #endregion
    }
}
