/*
 * Integer codes for the KCP connect handshake: result values passed to the connector callback, the
 * three control bytes exchanged, and connector states, where negative values mean failure.
 */
using System.Net.Sockets;

namespace Framework
{
    class KcpConnectResult
    {
        public const int SUCCESS = 1;
        public const int FAIL = 0;

    }

    class KcpConnectCmd
    {
        public const int IKCP_CMD_REQ = 70;
        public const int IKCP_CMD_REQ_ACK = 71;
        public const int IKCP_CMD_REQ_ACK_ACK = 72;
    }

    class KcpConnectState
    {
        public const int IDLE = 0;
        public const int REQ = 1;
        public const int REQ_ACK = 2;
        public const int REQ_ACK_ACK = 3;
        public const int CONNECTED = 4;
        /// <summary>
        /// KcpConnector.IsErrorOccurred treats any state below zero as failure, so these two must
        /// stay negative.
        /// </summary>
        public const int ERROR = -10;
        public const int TIME_OUT = -11;
    }
}
