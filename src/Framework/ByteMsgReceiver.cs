/*
 * Reads length-prefixed messages from a socket on a background thread and hands them to the main
 * thread for dispatch. The reader loop reads a fixed-size header, decodes it into a packet
 * obtained from SocketFactory, reads the body the header announces, and enqueues the packet on
 * receiveQueue under a lock. Update, called by the owner, moves everything queued into
 * ParsingQueue and passes up to Throughput packets per call to the client's MsgHandler. A read
 * failure or an oversized body ends the loop, and a null enqueued behind the last packet tells
 * Update to report the lost connection.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using System.Net.Sockets;
using System.Threading;

namespace Framework
{
    public class ByteMsgReceiver : IMsgReceiver, IMsgProcesser
    {

		private ISocketClient socketClient;
	    private volatile Socket socket;
	    private int socketType;
		private Thread thread;
		private bool running = true;
		private Queue<IMsgPacket> receiveQueue = new Queue<IMsgPacket>();
		private Queue<IMsgPacket> ParsingQueue = new Queue<IMsgPacket>();
		private readonly byte[] emptyBuf = new byte[0];
		public ByteMsgReceiver(ISocketClient socketClient)
		{
			this.socketClient = socketClient;
			socket = socketClient.GetSocket();
            this.socketType = socketClient.GetClientType();
			this.Version = socketClient.Version;
			thread = new Thread(Run);
		    thread.IsBackground = true;
            thread.Start();
        }

        public int Version
        {
            get;set;
        }

        public void Run()
		{
			byte[] headerBuffer = new byte[ByteMsgPacket.RECEIVE_HEADER_SIZE];
			while (running)
			{
				IMsgPacket newMessage;
                try
                {
                    Socket socket = this.socket;
                    // Receive can return fewer bytes than asked, so the header is topped up in a
                    // loop, and each partial read is logged. If the header is still short after a
                    // sixth further read, the loop throws. Example: a read of 8 bytes followed by
                    // 4 more gives 12 after one retry.
                    int iHeadSize = socket.Receive(headerBuffer, ByteMsgPacket.RECEIVE_HEADER_SIZE, SocketFlags.None);
                    int count = 0;
                    while (iHeadSize < ByteMsgPacket.RECEIVE_HEADER_SIZE)
                    {
                        iHeadSize += socket.Receive(headerBuffer, iHeadSize, ByteMsgPacket.RECEIVE_HEADER_SIZE - iHeadSize,
                            SocketFlags.None);
                        ++count;
                        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(": RECEIVE_HEADER_SIZE = ")
                            .Append(iHeadSize).AppendFormat(";retry {0};", count).Append("\n content:(");
                        for (int i = 0; i < iHeadSize; i++)
                        {
                            stringBuilder.Append(headerBuffer[i]).Append(',');
                        }

                        --stringBuilder.Length;
                        stringBuilder.Append(')').AppendLine();
                        CLogger.Log(stringBuilder.ToString());
                        if (count > 5)
                        {
                            throw new Exception(stringBuilder.ToString());
                        }
                    }

                    newMessage = SocketFactory.GetMsgPackage(socketType);
                    newMessage.parseHead(headerBuffer);
                }
                catch (Exception e)
                {
                    SocketException se = e as SocketException;
                    if (se == null)
                    {
                        CLogger.Log("" + socketType + e.GetType().Name + e.Message + e.StackTrace, "#FF00FF");
                    }
                    else
                    {
                        CLogger.Log("" + socketType + " error code =" + se.ErrorCode + "@" + se.GetType().Name + se.Message + se.StackTrace,
                            "#FF00FF");
                    }
                    break;
                }

                // PacketSize excludes its own 4 bytes, so the body is whatever follows the 12-byte
                // header. Example: PacketSize 30 gives 30 + 4 - 12 = 22. A result of zero or less
                // leaves the shared empty buffer.
                var bodyTotal = newMessage.PacketSize + 4 - ByteMsgPacket.RECEIVE_HEADER_SIZE;
                // An oversized body ends the loop just like a read error, so the connection is
                // reported lost.
                if (bodyTotal > ByteMsgPacket.MAX_RECV_SIZE)
                {
					CLogger.LogWarn(string.Format("packet size > {0} ", ByteMsgPacket.MAX_RECV_SIZE));
					break;
				}
				
				byte[] data = emptyBuf;
				if (bodyTotal > 0)
				{
					int bodyOff = 0;
					data = new byte[bodyTotal];
					try
					{
						while (true)
						{
							// bodyTotal drops by each read, so it is the count still missing and
							// is the size requested here. A read of 0 means the peer closed, and
							// it is turned into an error.
							int len = socket.Receive(data, bodyOff, bodyTotal, SocketFlags.None);
							bodyTotal -= len;
							bodyOff += len;

							if (len <= 0)
							{
								throw new Exception("RECEIVE_HEADER_SIZE=" + len);
							}
							else
							{
								if (bodyTotal <= 0)
								{
									break;
								}
							}
						}
					}
					catch (Exception e)
					{
						SocketException se = e as SocketException;
						if (se == null)
						{
							CLogger.Log("" + socketType + e.GetType().Name + e.Message + e.StackTrace, "#FF00FF");
						}
						else
						{
							CLogger.Log("" + socketType + " error code =" + se.ErrorCode + "@" + se.GetType().Name + se.Message + se.StackTrace,
							"#FF00FF");
						}
						break;
					}
				}

				newMessage.Buffer = data;
				

				if (CLogger.enableLog && SocketMgr.Instance.NeedLog(newMessage.ExtId, newMessage.Cmd))
				{
					CLogger.Log("<== Receiver Message,extId=" + newMessage.ExtId + ",cmd=" + newMessage.Cmd + ",status=" + newMessage.ResultCode +
						",size=" + newMessage.PacketSize, newMessage.ResultCode > 1 ? "#FFA500" : "#00FF00");
				}
				lock (receiveQueue)
				{
					receiveQueue.Enqueue(newMessage);
				}
			}
			
			// Reached after every exit from the loop, including a Disconnect that closes the
			// socket under a blocked Receive.
			LostConnect();
		}
		
		public void Update()
		{
			if (this.ParsingQueue == null)
			{
				return;
			}
			
			// The lock is held only while pending packets are moved, so the reader thread waits
			// briefly. The handler calls below run outside the lock.
			lock (receiveQueue)
			{
				while (receiveQueue.Count > 0)
				{
					ParsingQueue.Enqueue(receiveQueue.Dequeue());
				}
			}
			
			int count = 0;
			// At least one packet is handled per call, even if Throughput is zero or less. The
			// remaining packets stay in ParsingQueue for later calls.
			while (ParsingQueue.Count > 0)
			{
				IMsgPacket msg = ParsingQueue.Peek();
				// The null from LostConnect sits behind every packet read before the loss, so
				// those packets are handled first. The null is left at the head and the method
				// returns.
				if (msg == null)
				{
					DoLostConnect();
					return;
				}

				try
				{
					if (this.socketClient != null && this.socketClient.MsgHandler != null)
					{
						this.socketClient.MsgHandler(msg, this.socketType);
					}
				}
				catch (Exception e)
				{
					CLogger.LogError("ProcessReceiveQueue error:" + e.ToString());
				}
				
				// The packet is dequeued after the handler whether or not it threw, so one failing
				// message does not block the queue.
				ParsingQueue.Dequeue();

				++count;
				if (count >= SocketMgr.Instance.Throughput)
				{
					break;
				}
			}
		}

		private void LostConnect()
		{
			running = false;
			CLogger.Log("reciever LostConnect,version=" + Version, "#ff0000");
			lock(receiveQueue)
			{
				receiveQueue.Enqueue(null);
			}
		}
		
		private void DoLostConnect()
		{
            CLogger.Log("" + this.socketType + " receiver DoLostConnect,version=" + Version, "#ff0000");
            if (socketClient != null)
            {
                socketClient.OnLostConnect(this);
            }

            // Teardown happens only when GameDevice.isRunning is false. Otherwise the socket,
            // client and queue references are kept.
            if (!GameDevice.isRunning) Destroy();
        }

        /// <summary>
        /// Closing the socket makes a Receive blocked on the reader thread throw, which ends the
        /// loop and enqueues the lost-connection null.
        /// </summary>
        public void Disconnect()
        {
            running = false;
            socket.Close();
        }
		
		private void Destroy()
		{
			socket = null;
            socketClient = null;
            thread = null;
            if (this.ParsingQueue != null)
			{
				this.ParsingQueue.Clear();
				// With ParsingQueue null, later Update calls return at once.
				this.ParsingQueue = null;
			}
		}
    }
}
