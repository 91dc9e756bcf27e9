/*
 * Unity singleton component that keeps one socket client per socket type, plus per-type counters
 * for sequence number and up-tag. A client is created the first time a callback is set or a
 * connection begins for that type. Outgoing packets are stamped with the next counter values
 * before they reach the client. Incoming packets from every client pass through HandleSocketMsg to
 * the Lua handler installed by Init. Update drives every client once per frame until bStop is set.
 * Init must run before any client is created or any message is sent, because it configures
 * SocketFactory and the handler.
 */
using System;
using System.Collections.Generic;
using KcpProject;
using LuaInterface;

namespace Framework
{
    public class SocketMgr : SingletonMonoBehaviour<SocketMgr>
    {
        // 需要忽略的协议不记录日志
        private HashSet<int> ignoreLogCmds = new HashSet<int>();

        /// <summary>
        /// Entries are added only by TryCreateSocketClient and are never removed one at a time.
        /// </summary>
        private Dictionary<int, ISocketClient> socketClients = new Dictionary<int, ISocketClient>();
        /// <summary>
        /// Next sequence number per socket type. It is incremented on every send, and both
        /// ResetSeqNo and SetSeqNoCursur can move it.
        /// </summary>
        private Dictionary<int, int> seqNoCursors = new Dictionary<int, int>();
        /// <summary>
        /// Next up-tag per socket type, cycling within 0–126.
        /// </summary>
        private Dictionary<int, byte> upTagCursors = new Dictionary<int, byte>();
        /// <summary>
        /// Lists socket types in creation order, so Update can walk the clients by index.
        /// </summary>
        private List<int> socketTypeList = new List<int>();
        private IMsgHandler msgFilter;

        /// <summary>
        /// The tag is reset as soon as the increment reaches 127, so 127 itself is never sent.
        /// </summary>
        private const byte UpTag_Max = 127;

        public bool bStop = false;

        public SocketMgr()
        {

        }

        /// <summary>
        /// 流量统计（包）
        /// </summary>
        public int Throughput { get; set; }

        /// <summary>
        /// 初始化
        /// 设置流量统计并创建消息处理器
        /// </summary>
        /// <param name="luaHandler">消息处理回调</param>
        public void Init(int throughput, LuaFunction luaHandler, LuaTable luaHandlerTarget = null)
        {
            SocketFactory.Init();

            Throughput = throughput;
            // The handler receives every incoming message from every socket type.
            msgFilter = new LuaMsgHandler(luaHandler, luaHandlerTarget);
        }

        /// <summary>
        ///  忽略协议发送Log信息
        /// </summary>
        /// <param name="extId">扩展号</param>
        /// <param name="cmd">命令号</param>
        public void IgnoreLog(byte extId, byte cmd)
        {
            // With extId 2 and cmd 5 the opcode is (2 << 8) + 5 = 517.
            int opcode = GetOpCode(extId, cmd);
            //  ignore replicate
            if (!ignoreLogCmds.Contains(opcode))
            {
                ignoreLogCmds.Add(opcode);
            }
        }

        public void ResetSeqNo(int socketType)
        {
            // Plain assignment, so this also creates the counter when the type has none yet.
            seqNoCursors[socketType] = 0;
        }

        public void ResetUpTag(int socketType)
        {
            upTagCursors[socketType] = 0;
        }

        #region SocketClient

        public void SetConnectCallback(int socketType, Action<int, bool> onConnect)
        {
            // Creating the client here lets callbacks be set before any connection is attempted.
            TryCreateSocketClient(socketType);
            socketClients[socketType].SetConnectCallback(onConnect);
        }

        public void SetDisConnectCallback(int socketType, Action<int> onDisconnect)
        {
            TryCreateSocketClient(socketType);
            socketClients[socketType].SetDisConnectCallback(onDisconnect);
        }

        public void SetConnectCallback(int socketType, LuaFunction luaHandler, LuaTable luaHandlerTarget)
        {
            TryCreateSocketClient(socketType);
            socketClients[socketType].SetConnectCallback(luaHandler, luaHandlerTarget);
        }

        public void SetDisConnectCallback(int socketType, LuaFunction luaHandler, LuaTable luaHandlerTarget)
        {
            TryCreateSocketClient(socketType);
            socketClients[socketType].SetDisConnectCallback(luaHandler, luaHandlerTarget);
        }

        public bool BeginConnect(string ip, int port, int socketType)
        {
            TryCreateSocketClient(socketType);
            return socketClients[socketType].BeginConnect(ip, port);
        }

        public void DisConnect(int socketType)
        {
            // The client stays in the map, so a later BeginConnect reuses it and keeps its
            // callbacks.
            if (socketClients.ContainsKey(socketType))
            {
                socketClients[socketType].DisConnect();
            }
        }

        public bool IsConnected(int socketType)
        {
            return socketClients == null || (socketClients.ContainsKey(socketType) && socketClients[socketType].IsConnected);
        }

        public Int32 GetSocketVersion(int socketType)
        {
            return socketClients.ContainsKey(socketType) ? socketClients[socketType].Version : 0;
        }

        /// <summary>
        /// 获取连接状态
        /// </summary>
        /// <param name="socketType"></param>
        /// <returns></returns>
        public SocketStatus GetStatus(int socketType)
        {
            return socketClients.ContainsKey(socketType) ? socketClients[socketType].Status : SocketStatus.DisConnect;
        }

        #endregion

        #region Send

        //  发送空消息
        //  extenId:扩展号; cmd:功能号 
        public void SendEmptyMsg(short extId, byte cmd,int socketType = SocketType.LOGIC)
        {
            // Only the header fields are set; no payload is attached.
            IMsgPacket packet = SocketFactory.GetMsgPackage(socketType);

            packet.ExtId = extId;
            packet.Cmd = cmd;

            DoSendMsg(packet, socketType);
        }

        // 发送系统消息
        public void SendSysMsg(Int16 extId, byte cmd, LuaByteBuffer data, int socketType = SocketType.LOGIC)
        {
            // Sends exactly as SendProtoMsg does.
            SendProtoMsg(extId, cmd, data, socketType);
        }

        //  发送自定义消息
        public void SendProtoMsg(Int16 extId, byte cmd, LuaByteBuffer data, int socketType = SocketType.LOGIC)
        {
            IMsgPacket packet = SocketFactory.GetMsgPackage(socketType);

            packet.ExtId = extId;
            packet.Cmd = cmd;

            packet.SetSendData(data.buffer);
            DoSendMsg(packet, socketType);
        }

        //  公用发送接口
        private void DoSendMsg(IMsgPacket packet, int socketType)
        {
            // The indexer throws KeyNotFoundException if the type has neither a client nor a reset
            // counter. The counters advance even when no client exists, because the client lookup
            // comes afterwards.
            packet.SeqNo = seqNoCursors[socketType];
            seqNoCursors[socketType]++;

            packet.UpTag = upTagCursors[socketType];
            upTagCursors[socketType]++;
            // A packet sent with tag 126 moves the cursor to 127, which wraps to 0, so the next
            // packet carries 0.
            if (upTagCursors[socketType] >= UpTag_Max)
            {
                upTagCursors[socketType] = 0;
            }

            ISocketClient socketClient;
            if (socketClients.TryGetValue(socketType, out socketClient))
            {
                socketClient.SendMsg(packet);
            }
        }

        #endregion

        #region Receive

        private void HandleSocketMsg(IMsgPacket msg, int socketType)
        {
            // The socket type is passed through so the Lua side can tell connections apart.
            msgFilter.Handle(msg.ResultCode, msg.ExtId, msg.Cmd, msg.Buffer, msg.DownTag, socketType);
        }

        #endregion

        #region Tool
        private void TryCreateSocketClient(int socketType)
        {
            if (!socketClients.ContainsKey(socketType))
            {
                // The counters may already exist from ResetSeqNo or ResetUpTag; in that case their
                // values are kept.
                if (!seqNoCursors.ContainsKey(socketType))
                {
                    seqNoCursors.Add(socketType, 0);
                }

                if (!upTagCursors.ContainsKey(socketType))
                {
                    upTagCursors.Add(socketType, 0);
                }

                socketTypeList.Add(socketType);
                // The factory returns null when the client class lacks the expected constructor,
                // so this entry can hold null.
                socketClients.Add(socketType, SocketFactory.GetSocketClient(socketType, HandleSocketMsg));
            }
        }
        #endregion

        private void Update()
        {
            if (bStop)
            {
                return;
            }

            // The count is read once, so a client created during this loop is first updated next
            // frame.
            int count = socketTypeList.Count;
            for (int idx = 0; idx < count; ++idx)
            {
                socketClients[socketTypeList[idx]].Update();
            }
        }

        public void Dispose()
        {
            foreach (var kv in socketClients)
            {
                kv.Value.DisConnect();
            }

            // Clearing the map and setting bStop stop any further per-frame updates.
            socketClients = null;
            msgFilter = null;

            bStop = true;
        }

        //公用
        public static int GetOpCode(int extId, byte cmd)
        {
            // The extension number fills the bits above the low byte, and the command fills the
            // low byte.
            int opcode = (extId << 8) + cmd;
            return opcode;
        }

        public bool NeedLog(Int16 extId, byte cmd)
        {
            return !ignoreLogCmds.Contains(GetOpCode(extId, cmd));
        }

        /// <summary>
        /// Lets a caller resume numbering from a given value; it also creates the counter if
        /// missing.
        /// </summary>
        public void SetSeqNoCursur(int value, int socketType)
        {
            seqNoCursors[socketType] = value;
        }

        #region 仅限Kcp使用的方法
        /// <summary>
        /// These KCP settings are ignored without error when no client exists for the type.
        /// </summary>
        public void NoDelay(int nodelay, int interval, int resend, int nc, int socketType)
        {
            if (socketClients.ContainsKey(socketType))
            {
                socketClients[socketType].NoDelay(nodelay, interval, resend, nc);
            }
        }

        public void SetWndSize(int sndwnd, int rcvwnd, int socketType)
        {
            if (socketClients.ContainsKey(socketType))
            {
                socketClients[socketType].SetWndSize(sndwnd, rcvwnd);
            }
        }

        public void SetTimeout(int timeout, int socketType)
        {
            if (socketClients.ContainsKey(socketType))
            {
                socketClients[socketType].SetTimeout(timeout);
            }
        }

        public void SetMtu(int mtu, int socketType)
        {
            if (socketClients.ContainsKey(socketType))
            {
                socketClients[socketType].SetMtu(mtu);
            }
        }

        public void SetMinRto(int minRto, int socketType)
        {
            if (socketClients.ContainsKey(socketType))
            {
                socketClients[socketType].SetMinRto(minRto);
            }
        }
        public string GetStat(int socketType)
        {
            // Returns an empty string when no client exists for the type.
            var result = string.Empty;

            if (socketClients.ContainsKey(socketType))
            {
                result = socketClients[socketType].GetStat();
            }
            return result;
        }

        public double GetStatValue(int socketType, int statType, int mathType)
        {
            double value = 0;

            if (socketClients.ContainsKey(socketType))
            {
                value = socketClients[socketType].GetStatValue(statType, mathType);
            }
            return value;
        }
        #endregion
    }
}
