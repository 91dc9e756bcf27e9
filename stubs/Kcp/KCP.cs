// Stand-in for the KCP protocol library (namespace KcpProject): a plain reliable, ordered session
// over datagrams, enough for loopback. Each datagram carries one segment:
//   conv u32 | cmd u8 (1 push, 2 ack) | sn u32 | ts u32 | len u16 | data[len]   (little-endian)
// Send splits data into segments of at most Mtu - OVERHEAD bytes; Recv returns the payloads of
// received push segments in sn order, one segment each. A push is resent every rto until acked and
// the session is dead (State -1) after DEAD_LINK sends of one segment. Not thread-safe: the caller
// locks. No congestion control; NoDelay only sets the update interval.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;

namespace KcpProject
{
    public class KCP
    {
        public const int OVERHEAD = 15;
        private const byte CMD_PUSH = 1;
        private const byte CMD_ACK = 2;
        private const int DEAD_LINK = 20;
        private const int MAX_RTO = 5000;

        private static readonly Stopwatch Clock = Stopwatch.StartNew();

        private class Segment
        {
            public uint sn;
            public byte[] data;
            public uint resendAt;
            public int xmit;
        }

        private readonly uint conv;
        private readonly Action<byte[], int> output;
        private int mtu = 1400;
        private int sndWnd = 32;
        private int rcvWnd = 128;
        private int minRto = 100;
        private int rto = 200;
        private int srtt;
        private int rttvar;
        private uint sndNext;
        private uint rcvNext;
        private readonly Queue<byte[]> sndQueue = new Queue<byte[]>();
        private readonly List<Segment> sndBuf = new List<Segment>();
        private readonly SortedDictionary<uint, byte[]> rcvBuf = new SortedDictionary<uint, byte[]>();
        private readonly Queue<byte[]> rcvQueue = new Queue<byte[]>();
        private readonly List<uint[]> acks = new List<uint[]>();

        /// <summary>
        /// Called with the sn of each push segment put on the wire, resends included.
        /// </summary>
        public Action<int> SegmentSent;

        /// <summary>
        /// Called with sn, measured rtt and the new rto when a push segment is first acked.
        /// </summary>
        public Action<int, int, int> SegmentAcked;

        /// <summary>
        /// output(datagram, length) puts one datagram on the wire.
        /// </summary>
        public KCP(uint conv, Action<byte[], int> output)
        {
            this.conv = conv;
            this.output = output;
            Interval = 100;
        }

        /// <summary>
        /// 0 while the link works, -1 once a segment went unacked DEAD_LINK times.
        /// </summary>
        public int State { get; private set; }

        /// <summary>
        /// How often the owner should call Update, in milliseconds.
        /// </summary>
        public int Interval { get; private set; }

        public static uint Now
        {
            get { return (uint)Clock.ElapsedMilliseconds; }
        }

        /// <summary>
        /// The conv of a datagram, or 0 if it is too short to hold a segment.
        /// </summary>
        public static uint GetConv(byte[] datagram)
        {
            return datagram.Length < OVERHEAD ? 0 : BinaryPrimitives.ReadUInt32LittleEndian(datagram);
        }

        public int Send(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return -1;
            }
            int mss = mtu - OVERHEAD;
            for (int offset = 0; offset < data.Length; offset += mss)
            {
                int len = Math.Min(mss, data.Length - offset);
                byte[] part = new byte[len];
                Array.Copy(data, offset, part, 0, len);
                sndQueue.Enqueue(part);
            }
            return 0;
        }

        /// <summary>
        /// Takes one received datagram; -1 if it is not a segment of this session.
        /// </summary>
        public int Input(byte[] datagram)
        {
            if (datagram.Length < OVERHEAD || GetConv(datagram) != conv)
            {
                return -1;
            }
            byte cmd = datagram[4];
            uint sn = BinaryPrimitives.ReadUInt32LittleEndian(new ReadOnlySpan<byte>(datagram, 5, 4));
            uint ts = BinaryPrimitives.ReadUInt32LittleEndian(new ReadOnlySpan<byte>(datagram, 9, 4));
            int len = BinaryPrimitives.ReadUInt16LittleEndian(new ReadOnlySpan<byte>(datagram, 13, 2));
            if (OVERHEAD + len > datagram.Length)
            {
                return -1;
            }
            if (cmd == CMD_ACK)
            {
                int index = sndBuf.FindIndex(s => s.sn == sn);
                if (index >= 0)
                {
                    sndBuf.RemoveAt(index);
                    UpdateRto((int)(Now - ts));
                    if (SegmentAcked != null)
                    {
                        SegmentAcked((int)sn, (int)(Now - ts), rto);
                    }
                }
                return 0;
            }
            if (cmd != CMD_PUSH)
            {
                return -1;
            }
            if (sn >= rcvNext + rcvWnd)
            {
                // Beyond the receive window: dropped unacked, so it is sent again.
                return 0;
            }
            acks.Add(new uint[] { sn, ts });
            if (sn >= rcvNext && !rcvBuf.ContainsKey(sn))
            {
                byte[] data = new byte[len];
                Array.Copy(datagram, OVERHEAD, data, 0, len);
                rcvBuf[sn] = data;
                byte[] next;
                while (rcvBuf.TryGetValue(rcvNext, out next))
                {
                    rcvBuf.Remove(rcvNext);
                    rcvQueue.Enqueue(next);
                    rcvNext++;
                }
            }
            return 0;
        }

        /// <summary>
        /// The next payload in order, or null.
        /// </summary>
        public byte[] Recv()
        {
            return rcvQueue.Count > 0 ? rcvQueue.Dequeue() : null;
        }

        /// <summary>
        /// Sends the pending acks, new segments within the send window and the segments due for a
        /// resend.
        /// </summary>
        public void Update()
        {
            uint now = Now;
            foreach (uint[] ack in acks)
            {
                Output(CMD_ACK, ack[0], ack[1], null);
            }
            acks.Clear();
            while (sndQueue.Count > 0 && sndBuf.Count < sndWnd)
            {
                sndBuf.Add(new Segment { sn = sndNext++, data = sndQueue.Dequeue(), resendAt = now });
            }
            foreach (Segment segment in sndBuf.ToArray())
            {
                if ((int)(segment.resendAt - now) > 0)
                {
                    continue;
                }
                if (segment.xmit >= DEAD_LINK)
                {
                    State = -1;
                    return;
                }
                segment.xmit++;
                segment.resendAt = now + (uint)rto;
                Output(CMD_PUSH, segment.sn, now, segment.data);
                if (SegmentSent != null)
                {
                    SegmentSent((int)segment.sn);
                }
            }
        }

        /// <summary>
        /// Milliseconds until Update has work to do: 0 with acks or new segments pending.
        /// </summary>
        public int Check()
        {
            if (acks.Count > 0 || (sndQueue.Count > 0 && sndBuf.Count < sndWnd))
            {
                return 0;
            }
            uint now = Now;
            int wait = Interval;
            foreach (Segment segment in sndBuf)
            {
                wait = Math.Min(wait, Math.Max(0, (int)(segment.resendAt - now)));
            }
            return wait;
        }

        /// <summary>
        /// Segments not yet acked, sent or not.
        /// </summary>
        public int WaitSnd()
        {
            return sndQueue.Count + sndBuf.Count;
        }

        public void NoDelay(int nodelay, int interval, int resend, int nc)
        {
            Interval = Math.Max(1, interval);
        }

        public void WndSize(int sndwnd, int rcvwnd)
        {
            sndWnd = Math.Max(1, sndwnd);
            rcvWnd = Math.Max(1, rcvwnd);
        }

        public void SetMtu(int mtu)
        {
            this.mtu = Math.Max(OVERHEAD + 1, mtu);
        }

        public void SetMinRto(int minRto)
        {
            this.minRto = minRto;
            rto = Math.Max(rto, minRto);
        }

        private void UpdateRto(int rtt)
        {
            if (srtt == 0)
            {
                srtt = Math.Max(1, rtt);
                rttvar = rtt / 2;
            }
            else
            {
                rttvar = (3 * rttvar + Math.Abs(rtt - srtt)) / 4;
                srtt = (7 * srtt + rtt) / 8;
            }
            rto = Math.Min(MAX_RTO, Math.Max(minRto, srtt + 4 * rttvar));
        }

        private void Output(byte cmd, uint sn, uint ts, byte[] data)
        {
            int len = data == null ? 0 : data.Length;
            byte[] datagram = new byte[OVERHEAD + len];
            BinaryPrimitives.WriteUInt32LittleEndian(datagram, conv);
            datagram[4] = cmd;
            BinaryPrimitives.WriteUInt32LittleEndian(new Span<byte>(datagram, 5, 4), sn);
            BinaryPrimitives.WriteUInt32LittleEndian(new Span<byte>(datagram, 9, 4), ts);
            BinaryPrimitives.WriteUInt16LittleEndian(new Span<byte>(datagram, 13, 2), (ushort)len);
            if (len > 0)
            {
                Array.Copy(data, 0, datagram, OVERHEAD, len);
            }
            output(datagram, datagram.Length);
        }
    }
}
