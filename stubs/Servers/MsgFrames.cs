// Stand-in for the game servers' message frames (shared by TcpMsgServer and KcpMsgServer). All
// numbers big-endian.
//   request (client to server): int32 N (bytes after it) | int32 seqNo | int16 extId | u8 cmd |
//                               u8 flag | u8 upTag | body[N - 9]
//   reply (server to client):   int32 M = 8 + body | int16 extId | u8 cmd | u8 flag = 0 |
//                               int16 resultCode = 0 | u8 upTag | u8 downTag | body
// The reply to a request has its extId, cmd and body; its upTag and downTag are the request's upTag.
using System;
using System.Buffers.Binary;

namespace Servers
{
    public static class MsgFrames
    {
        public const int REQUEST_HEADER_SIZE = 13;
        public const int REPLY_HEADER_SIZE = 12;

        /// <summary>
        /// The length of the whole request frame at the start of the bytes (at least the header), or
        /// 0 while they do not hold all of it yet.
        /// </summary>
        public static int RequestLength(byte[] bytes, int count)
        {
            if (count < 4)
            {
                return 0;
            }
            int length = Math.Max(REQUEST_HEADER_SIZE, 4 + BinaryPrimitives.ReadInt32BigEndian(bytes));
            return length <= count ? length : 0;
        }

        /// <summary>
        /// The reply to the request frame at the start of the bytes.
        /// </summary>
        public static byte[] Reply(byte[] request)
        {
            int bodyLength = Math.Max(0, 4 + BinaryPrimitives.ReadInt32BigEndian(request) - REQUEST_HEADER_SIZE);
            byte upTag = request[12];
            byte[] reply = new byte[REPLY_HEADER_SIZE + bodyLength];
            BinaryPrimitives.WriteInt32BigEndian(reply, 8 + bodyLength);
            reply[4] = request[8];
            reply[5] = request[9];
            reply[6] = request[10];
            reply[10] = upTag;
            reply[11] = upTag;
            Array.Copy(request, REQUEST_HEADER_SIZE, reply, REPLY_HEADER_SIZE, bodyLength);
            return reply;
        }
    }
}
