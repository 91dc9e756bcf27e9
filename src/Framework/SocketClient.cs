/*
 * Connects over TCP with an asynchronous connect, a watchdog timer and a version counter that
 * separates the current attempt from stale ones. BeginConnect accepts only a literal IP address,
 * creates a fresh socket, sets Status to Connecting and starts BeginConnect with a context that
 * holds that socket and the current Version. The system callback is moved onto the main thread.
 * There a Version mismatch marks the attempt as stale and only closes its socket; otherwise
 * Version is incremented, the sender and receiver are created, and the connect callbacks fire. The
 * Status setter fires the disconnect callbacks whenever the status leaves Connected, and
 * OnLostConnect accepts loss reports only from processors that carry the current Version.
 */
using System;
using System.Net;
using System.Net.Sockets;
using LuaInterface;

namespace Framework
{
    public class SocketClient : ISocketClient
    {
        /// <summary>
        /// Backing field for Status. The watchdog reads it directly, so its check does not go
        /// through the property.
        /// </summary>
        private SocketStatus status;
        private int socketType;
        private volatile Socket socket;
        /// <summary>
        /// The pending BeginConnect result. While it is non-null, BeginConnect refuses to start;
        /// only the system callback clears it, and the watchdog timeout does not.
        /// </summary>
        private IAsyncResult asyHandler;
        /// <summary>
        /// Captures the socket and Version at the moment a connect begins, so the callback can
        /// judge its own attempt even after this.socket or Version has changed.
        /// </summary>
        private class ConnectingContext
        {
            public Socket socket;
            public int version;
        }
        private Action<IMsgPacket, int> msgHandler;

        private IMsgReceiver msgReceiver;
        private IMsgSender msgSender;

        private Action<int, bool> connectCallBack;  //  conn_type, is_succeess
        private Action<int> disconnectCallback;

        //  Lua用来回调的函数
        private LuaFunction connectLuaHandler;
        private LuaTable connectLuaHandlerTarget;
        private LuaFunction disconnectLuaHandler;
        private LuaTable disconnectLuaHandlerTarget;

        /// <summary>
        /// Delay passed to MainThreadRunner.WaitAndExecute before the connect watchdog checks
        /// whether the attempt has finished.
        /// </summary>
        private volatile float monitorWait = 10;

        public SocketClient(int socketType, Action<IMsgPacket, int> msgHandler)
        {
            this.socketType = socketType;
            this.msgHandler = msgHandler;
            Version = 0;
        }

        public SocketStatus Status
        {
            get
            {
                return status;
            }
            // Does nothing when the value is unchanged, so repeated Destroy calls fire no repeated
            // callbacks.
            set
            {
                var oldStatus = status;
                if (value != oldStatus)
                {
                    status = value;
                    //  轻量级日志模拟, 控制日志暴增
                    if (CLogger.enableLog) {
                        CLogger.Log(socketType + " status:" + value);
                    }
                    // The disconnect callbacks, C# first and then Lua, fire only on the transition
                    // out of Connected. For example, Connected to DisConnect through Destroy fires
                    // them, but Connecting to DisConnect after a timeout does not.
                    if (oldStatus == SocketStatus.Connected)
                    {
                        if (disconnectCallback != null)
                        {
                            disconnectCallback(socketType);
                        }
                        if (disconnectLuaHandler != null)
                        {
                            if (disconnectLuaHandlerTarget != null)
                            {
                                disconnectLuaHandler.Call(disconnectLuaHandlerTarget, socketType);
                            }
                            else
                            {
                                disconnectLuaHandler.Call(socketType);
                            }
                        }
                    }
                }
            }
        }

        public int Version { get; set; }

        public Socket GetSocket()
        {
            return socket;
        }

        public int GetClientType()
        {
            return socketType;
        }

        public Action<IMsgPacket, int> MsgHandler
        {
            get
            {
                return msgHandler;
            }
        }

        /// <summary>
        /// 是否已经连接
        /// </summary>
        public bool IsConnected
        {
            get { return Status == SocketStatus.Connected; }
        }

        public void SetConnectCallback(Action<int, bool> onConnect)
        {
            connectCallBack = onConnect;
        }

        public void SetDisConnectCallback(Action<int> onDisconnect)
        {
            disconnectCallback = onDisconnect;
        }

        //  lua使用
        public void SetConnectCallback(LuaFunction luaHandler, LuaTable luaHandlerTarget)
        {
            connectLuaHandler = luaHandler;
            connectLuaHandlerTarget = luaHandlerTarget;
        }

        //  lua使用
        public void SetDisConnectCallback(LuaFunction luaHandler, LuaTable luaHandlerTarget)
        {
            disconnectLuaHandler = luaHandler;
            disconnectLuaHandlerTarget = luaHandlerTarget;
        }

        /// <summary>
        /// Returns false when already connected, while connecting, while a system callback is still
        /// pending, or when the address does not parse. It returns true once an asynchronous
        /// connect has been started.
        /// </summary>
        public bool BeginConnect(string ip, int port)
        {
            if (Status == SocketStatus.Connected)
            {
                if (CLogger.enableLog)
                {
                    CLogger.LogWarn(socketType + " Socket is already connected.");
                }
                return false;
            }

            if (Status == SocketStatus.Connecting)
            {
                if (CLogger.enableLog)
                {
                    CLogger.LogWarn(socketType + " Socket is connecting.");
                }
                return false;
            }
            if (asyHandler != null)
            {
                if (CLogger.enableLog)
                {
                    CLogger.LogWarn(socketType + " Socket is waiting system callback.");
                }
                return false;
            }

            IPEndPoint ip_info;

            if (GenIPEndPoint(ip, port, out ip_info))
            {
                // Tears down any previous sender, receiver and socket before the new socket
                // replaces the field.
                Destroy();
                // AddressFamily and ProtocolFamily both name their IPv6 member InterNetworkV6, so
                // comparing the names detects an IPv6 endpoint; this only selects the log line.
                if (ip_info.AddressFamily.ToString() == ProtocolFamily.InterNetworkV6.ToString())
                {
                    CLogger.Log("==============link network is ipv6============");
                } else
                {
                    CLogger.Log("==============link network is ipv4============");
                }
                socket = new Socket(ip_info.Address.AddressFamily, System.Net.Sockets.SocketType.Stream, ProtocolType.Tcp);
                //  状态改变会回调, 先开始状态变化, 再请求操作(避免socket类型启动过快)
                Status = SocketStatus.Connecting;
                if (CLogger.enableLog)
                {
                    CLogger.Log(string.Format("{0} Connect,ip={1},port={2},verson={3}", socketType,ip, port,Version));
                }
                // The context keeps this socket and Version, which AsyncConnectCallBack compares
                // against the current Version later.
                ConnectingContext context = new ConnectingContext();
                context.socket = socket;
                context.version = Version;
                
                // BeginConnect can finish synchronously, in which case IsCompleted is already true
                // and no watchdog is needed.
                asyHandler = socket.BeginConnect(ip_info, AsyncConnectCallBack, context);
                //if complete asyc operator,dont monitor it
                if (!asyHandler.IsCompleted)
                {
                    //防止socket密集失联不会回调做保险
                    var myversion = Version;
                    StartConnectionMonitor(asyHandler, socket, myversion);
                }
                return true;
            }
            else
            {
                CLogger.Log(socketType + " IP or port Error " + ip + ":" + port);
            }
            return false;
        }

        /// <summary>
        /// After monitorWait, the watchdog does nothing if the connect has finished or the client
        /// is connected, or if Version has changed since it started. Otherwise it increments
        /// Version, disconnects the processors, sets DisConnect and reports failure. The increment
        /// makes a late system callback take the stale branch and close that socket.
        /// </summary>
        private void StartConnectionMonitor(IAsyncResult ar, Socket targetSocket, int v)
        {
            MainThreadRunner.Instance.WaitAndExecute(monitorWait, () =>
            {
                if (ar.IsCompleted || status == SocketStatus.Connected)
                {
                    return;
                }
                if (v == Version)
                {
                    try
                    {
                        CLogger.Log(socketType + " targetSocket beginconnect time out, close it,version=" + v);
                        Version++;
                        if (msgReceiver != null)
                        {
                            msgReceiver.Disconnect();
                            msgReceiver = null;
                        }
                        if (msgSender != null)
                        {
                            msgSender.Disconnect();
                            msgSender = null;
                        }
                        // Status moves from Connecting here, so only the connect-failure callback
                        // fires and the disconnect callbacks do not.
                        Status = SocketStatus.DisConnect;
                        InvokConnectCallBack(false);
                    }
                    catch (Exception e)
                    {
                        CLogger.Log(socketType + " socket close error " + e.Message);
                    }
                }
            });
        }

        /// <summary>
        /// 断开
        /// </summary>
        public void DisConnect()
        {
            Destroy();
        }

        /// <summary>
        /// 发送消息
        /// 注意， 请确保消息发送类型保持一致(Framework.Packet or Lua.Msg)
        /// </summary>
        /// <param name="packet"></param>
        public void SendMsg(IMsgPacket packet)
        {
            // Outside Connected the packet is dropped and only its ExtId and Cmd are logged.
            if (Status == SocketStatus.Connected)
            {
                msgSender.SendMsg(packet);
            }
            else
            {
                CLogger.LogWarn(socketType+" DisConnect!!!  Dispose IMsgPacket====> ExtId=" + packet.ExtId + ", CmdId=" + packet.Cmd);
            }
        }

        /// <summary>
        /// Forwards the per-frame tick to whichever processors exist, and does nothing before a
        /// connection is made.
        /// </summary>
        public void Update()
        {
            if (msgSender != null)
                msgSender.Update();
            if (msgReceiver != null)
                msgReceiver.Update();
        }

        /// <summary>
        /// Processors copy Version when they are built, after the increment in
        /// AsyncConnectCallBack, so a report from a processor of an earlier connection fails this
        /// check and is ignored.
        /// </summary>
        public void OnLostConnect(IMsgProcesser whickReportLost)
        {
            if (whickReportLost.Version == Version && Status == SocketStatus.Connected)
                Destroy();
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void Destroy()
        {
            if (msgReceiver != null)
            {
                msgReceiver.Disconnect();
                msgReceiver = null;
            }
            if (msgSender != null)
            {
                msgSender.Disconnect();
                msgSender = null;
            }
            if (socket != null)
            {
                try
                {
                    socket.Close();
                    socket = null;
                }
                catch (Exception e)
                {
                    CLogger.Log(socketType+" socket close error:" + e.Message);
                }
            }
            Status = SocketStatus.DisConnect;
        }

        #region probate

        /// <summary>
        /// Entry point handed to Socket.BeginConnect, which marks the call as coming from the
        /// system.
        /// </summary>
        private void AsyncConnectCallBack(IAsyncResult ar)
        {
            AsyncConnectCallBack(ar, true);
        }

        private void AsyncConnectCallBack(IAsyncResult ar, bool SystemInvoke)
        {
            // All of the handling runs on the main thread, so Version, Status and the callbacks
            // are touched only there.
            MainThreadRunner.Instance.RunOnMainThread(()=> {
                ConnectingContext context = null;
                int connectingversion = 0;
                try
                {
                    // If the state cannot be read as a ConnectingContext, the current Version is
                    // used instead, so the attempt is treated as current.
                    context = (ConnectingContext)ar.AsyncState;
                    connectingversion = context.version;
                }
                catch (Exception e)
                {
                    connectingversion = Version;
                    CLogger.Log(socketType + " Exception happened when getting ar.AsyncState\n" + e);
                }


                //  判断是否回调屏蔽
                if (SystemInvoke)
                {
                    //  按理来说系统回调请求后， 就可以接着请求了
                    asyHandler = null;
                }
                CLogger.Log(socketType + " AsyncConnectCallBack call by " + (SystemInvoke ? "system" : "monitor" + monitorWait) + ",connectingVersion=" + connectingversion);

                bool connected = false; 
                try
                {
                    // A failure here leaves connected as false; the value is used only for
                    // logging.
                    connected = context.socket.Connected;
                }
                catch (Exception e)
                {
                    CLogger.Log(socketType + " Exception happened when getting context.socket.Connected\n" + e);
                }
                CLogger.Log(socketType + " AsyncConnectCallBack End:Status=" + Status + ",socket.Connected=" + connected);

                // A stale attempt, one superseded by a watchdog timeout or a newer connect, only
                // finishes and closes its own socket and leaves this client's state alone.
                if (connectingversion != Version)
                {
                    //This connection is outdated,don't do anything,just let it go
                    CLogger.Log(socketType + " Version has changed before this AsyncConnectCallBack,connecting=" + connectingversion + ",now=" + Version);
                    try
                    {
                        CLogger.Log(socketType + " Do EndConnect");
                        context.socket.EndConnect(ar);
                    }
                    catch (Exception e)
                    {
                        CLogger.Log(socketType + " EndConnect error!\n" + e);
                    }
                    CLogger.Log(socketType + " Do EndConnect Done");
                    try
                    {
                        context.socket.Close();
                    }
                    catch (Exception e)
                    {
                        CLogger.Log(socketType + " Exception happened when context.socket.Close\n" + e);
                    }
                    return;
                }

                try
                {
                    // Consumes this attempt's version, so a watchdog that fires later finds a
                    // different Version and does nothing. Processors created below inherit the new
                    // value.
                    Version++;
                    CLogger.Log(socketType + " Same version,socket.Connected=" + socket.Connected);
                    try
                    {
                        CLogger.Log(socketType + " Do EndConnect");
                        // EndConnect errors are only logged; socket.Connected decides the outcome.
                        socket.EndConnect(ar);
                    }
                    catch (Exception e)
                    {
                        CLogger.Log(socketType + " EndConnect error!\n" + e);
                    }
                    CLogger.Log(socketType + " Do EndConnect Done");

                    if (socket.Connected)
                    {
                        msgSender = SocketFactory.GetMsgSender(socketType, this);
                        msgReceiver = SocketFactory.GetMsgReceiver(socketType, this);

                        // Status is set before the callback, so the connect handlers already see
                        // Connected and can send right away.
                        Status = SocketStatus.Connected;
                        InvokConnectCallBack(true);
                    }
                    else
                    {
                        // Destroy sets Status to DisConnect from Connecting, so the failure is
                        // reported only through the connect callback.
                        Destroy();
                        InvokConnectCallBack(false);
                    }
                }
                catch (SocketException e)
                {
                    // Each failure path, SocketException or any other exception, tears down and
                    // reports a failed connect. A throw during that step is only logged.
                    CLogger.Log(socketType + " Connecting error!\nerror code=" + e.ErrorCode + "@" + e);
                    try
                    {
                        Destroy();
                        InvokConnectCallBack(false);
                    }
                    catch (Exception readE)
                    {
                        CLogger.Log(socketType + " Exception happened after Connecting error!\n" + readE);
                    }

                }
                catch (Exception e)
                {
                    CLogger.Log(socketType + " Connecting error!\n" + e);
                    try
                    {
                        Destroy();
                        InvokConnectCallBack(false);
                    }
                    catch (Exception readE)
                    {
                        CLogger.Log(socketType + " Exception happened after Connecting error!\n" + readE);
                    }

                }
            });
        }

        #endregion

        #region private

        /// <summary>
        /// Calls the C# callback first and then the Lua one. With a target table, that table is
        /// passed as the first Lua argument.
        /// </summary>
        private void InvokConnectCallBack(bool isConnectSucc)
        {
            CLogger.Log(socketType + " ConnectSucc " + isConnectSucc, "#FF00FF");
            if (connectCallBack != null)
            {
                connectCallBack(socketType, isConnectSucc);
            }
            if (connectLuaHandler != null)
            {
                if (connectLuaHandlerTarget != null)
                {
                    connectLuaHandler.Call(connectLuaHandlerTarget, socketType, isConnectSucc);
                }
                else
                {
                    connectLuaHandler.Call(socketType, isConnectSucc);
                }
            }
        }

        private bool GenIPEndPoint(string ip, int port, out IPEndPoint ipInfo)
        {
            ipInfo = null;
            IPAddress ipaddress;
            if (IPAddress.TryParse(ip, out ipaddress))
            {
                ipInfo = new IPEndPoint(ipaddress, port);
                return true;
            }
            return false;
        }
        #endregion

        #region KCP

        /// <summary>
        /// Ignores every argument and turns off Nagle buffering on the TCP socket.
        /// </summary>
        public void NoDelay(int nodelay, int interval, int resend, int nc)
        {
            socket.NoDelay = true;
        }

        public void SetTimeout(int timeout)
        {
            // Socket.ReceiveTimeout is in milliseconds and applies to blocking receives on this
            // socket.
            socket.ReceiveTimeout = timeout;
        }

        /// <summary>
        /// The remaining KCP tuning calls do nothing for TCP, and the statistics are empty or 0.
        /// </summary>
        public void SetWndSize(int sndwnd, int rcvwnd)
        {
        }

        public void SetMtu(int mtu)
        {
        }

        public void SetMinRto(int minRto)
        {
        }

        public string GetStat()
        {
            return string.Empty;
        }

        public double GetStatValue(int statType, int mathType)
        {
            return 0;
        }
        #endregion
    }
}
