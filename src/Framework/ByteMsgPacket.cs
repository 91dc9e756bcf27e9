/*
 * Holds one message of a big-endian binary protocol. For received messages, parseHead decodes the
 * 12-byte header into the fields, and the receiver then stores the body in Buffer. For sent
 * messages, the caller sets ExtId, Cmd, Flag, UpTag, SeqNo and the body through SetSendData, calls
 * Serialize, and reads the whole frame from Buffer. Received and sent headers have different
 * layouts, so ResultCode and DownTag only come from parseHead, and SeqNo is only ever written.
 */
using System;
using System.Text;
using System.Net.Sockets;
using UnityEngine;
using LuaInterface;

namespace Framework
{
    public class ByteMsgPacket : IMsgPacket
    {
		private byte[] sendData;

		private byte[] buffer;
		private int packetSize = 0;
		private int seqNo = 0;
		private short extId = 0;
		private byte cmd = 0;
		private byte flag = 0;
		private short resultCode = 0;
		private byte upTag = 0;
		private byte downTag = 0;

		/// <summary>
		/// The received header is size 4, extId 2, cmd 1, flag 1, resultCode 2, upTag 1, downTag 1
		/// bytes. The sent header is size 4, seqNo 4, extId 2, cmd 1, flag 1, upTag 1 bytes.
		/// </summary>
		public static int RECEIVE_HEADER_SIZE = 12;
        public static int SEND_HEADER_SIZE = 13;
		/// <summary>
		/// Upper bound in bytes (10 MiB) on a received body, checked by the receiver before it
		/// allocates the body.
		/// </summary>
		public static int MAX_RECV_SIZE = 10485760;
		
		private BigEndianBitConverter bigEndian = new BigEndianBitConverter();
		
		/// <summary>
		/// Shared empty body, so a message with no SetSendData still serializes as a header-only
		/// frame.
		/// </summary>
		private static readonly byte[] Buff0 = new byte[0];

        public ByteMsgPacket()
		{
			
        }
        public static IMsgPacket GetInstance()
        {
            return new ByteMsgPacket();
        }
        public int PacketSize
        {
            get { return packetSize; }
        }
        public int SeqNo
        {
            set { seqNo = value; }
        }
        public byte[] Buffer
        {
            set { buffer = value; }
            get { return buffer; }
        }
        public short ExtId
        {
            get { return extId; }
			set { extId = value; }
		}
        public byte Cmd
        {
            get { return cmd; }
			set { cmd = value;}
        }
        public byte Flag
        {
            get { return flag; }
			set { flag = value; }
		}
        public short ResultCode
        {
            get { return resultCode; }
        }
        public byte UpTag
        {
            get { return upTag; }
			set { upTag = value; }
		}
        public byte DownTag
        {
            get { return downTag; }
        }

		public void parseHead(byte[] head)
		{
			ByteArray buff = new ByteArray(head);
			packetSize = bigEndian.ToInt32(buff.ReadBytes(4), 0);
			extId = bigEndian.ToInt16(buff.ReadBytes(2), 0);
			cmd = buff.ReadByte();
			flag = buff.ReadByte();
			byte[] szIn = buff.ReadBytes(2);
			resultCode = bigEndian.ToInt16(szIn, 0);
			upTag = buff.ReadByte();
			downTag = buff.ReadByte();
		}

        public void SetSendData(byte[] data)
        {
            sendData = data;
        }

        public void Serialize()
        {
			byte[] thisData = Buff0; 
			if (sendData != null)
			{
				thisData = sendData;
			}
			//写入包头
			packetSize = thisData.Length + SEND_HEADER_SIZE - 4;
			ByteArray buff = new ByteArray(packetSize + 4);
			buff.WriteBytes(bigEndian.GetBytes(packetSize), 4, false);
			buff.WriteBytes(bigEndian.GetBytes(seqNo), 4, false);
			buff.WriteBytes(bigEndian.GetBytes(extId), 2, false);
			buff.WriteByte(cmd);
			buff.WriteByte(flag);
			buff.WriteByte(upTag);
			buff.WriteBytes(thisData, thisData.Length, false);
			buffer = buff.Buff;
			if (CLogger.enableLog && SocketMgr.Instance.NeedLog(ExtId, Cmd))
			{
				CLogger.Log("==> Sender Auto Serialize Message,extId=" + ExtId + ",cmd=" + Cmd + ",size=" + packetSize);
			}
        }
    }
}
