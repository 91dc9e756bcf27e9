using System;
using System.Net.Sockets;
using LuaInterface;

namespace Framework
{
    /// <summary>
    /// A connection of one socket type, as SocketMgr drives it: SocketClient over TCP, KcpClient
    /// over KCP/UDP. Received packets go to MsgHandler together with the socket type.
    /// </summary>
    public interface ISocketClient
    {
        int Version { get; set; }

        SocketStatus Status { get; }

        bool IsConnected { get; }

        Socket GetSocket();

        int GetClientType();

        Action<IMsgPacket, int> MsgHandler { get; }

        void SetConnectCallback(Action<int, bool> onConnect);

        void SetDisConnectCallback(Action<int> onDisconnect);

        void SetConnectCallback(LuaFunction luaHandler, LuaTable luaHandlerTarget);

        void SetDisConnectCallback(LuaFunction luaHandler, LuaTable luaHandlerTarget);

        bool BeginConnect(string ip, int port);

        void DisConnect();

        void SendMsg(IMsgPacket packet);

        void Update();

        /// <summary>
        /// Called by the sender or receiver that found the link lost.
        /// </summary>
        void OnLostConnect(IMsgProcesser whickReportLost);

        void NoDelay(int nodelay, int interval, int resend, int nc);

        void SetWndSize(int sndwnd, int rcvwnd);

        void SetTimeout(int timeout);

        void SetMtu(int mtu);

        void SetMinRto(int minRto);

        string GetStat();

        double GetStatValue(int statType, int mathType);
    }
}
