/*
 * Drives the game's SocketMgr through real TCP and KCP links on the loopback interface and checks
 * what reaches the Lua handlers and the C# callbacks; the last test checks the KcpStatistics sums.
 * Each network test starts a fresh game through StartGame, connects one or more socket types, then
 * calls Pump, which runs engine frames until a condition holds, because links report on the main
 * thread as frames run. Peers are either a TcpMsgServer or KcpMsgServer, or a raw TcpClient from
 * ConnectToPeer that lets a test read and write the byte frames itself. Tests end with Settle so
 * that closed links can report before the engine is reset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Framework;
using LuaInterface;
using Servers;
using SocketType = Framework.SocketType;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Records every callback as one string in the Lua table log. OnMsg writes its fields in a
    /// different order from its parameters: socketType, resultCode, extId, cmd, downTag, then the
    /// body. So 'msg 1 0 3 5 0 hello' means socket type 1, result code 0, extId 3, cmd 5, downTag 0
    /// and body hello. Lua's tostring writes booleans in lower case, which tells these entries
    /// apart from the C# ones in calls.
    /// </summary>
    private const string MAIN_LUA = @"
        log = {}
        function Main() end
        function OnMsg(resultCode, extId, cmd, body, downTag, socketType)
            log[#log + 1] = string.format('msg %d %d %d %d %d %s', socketType, resultCode, extId, cmd, downTag, body)
        end
        function OnConnect(socketType, ok) log[#log + 1] = 'connect ' .. socketType .. ' ' .. tostring(ok) end
        function OnDisconnect(socketType) log[#log + 1] = 'disconnect ' .. socketType end
        function Log(sep) return table.concat(log, sep) end";

    private GameMain main;
    private SocketMgr mgr;
    /// <summary>
    /// Filled by the C# connect and disconnect callbacks. C# formats a bool as True or False, so
    /// its entries read 'connect 1 True' where the Lua log has 'connect 1 true'.
    /// </summary>
    private readonly List<string> calls = new List<string>();

    /// <summary>
    /// Runs the start with MAIN_LUA and a SocketMgr whose handlers, for each socket type, are the
    /// Lua functions and C# callbacks that write to calls.
    /// </summary>
    private void StartGame(int throughput, params int[] socketTypes)
    {
        main = TestGame.Start(TestGame.Data("Lua/Main.lua", MAIN_LUA));
        mgr = new GameObject("SocketMgr").AddComponent<SocketMgr>();
        EngineLoop.RunFrame(1f / 30f);
        mgr.Init(throughput, main.luaState.GetFunction("OnMsg"));
        foreach (int type in socketTypes)
        {
            // Both a Lua handler and a C# handler are registered for each type, and the tests
            // expect entries from both for the same connect or disconnect.
            mgr.SetConnectCallback(type, main.luaState.GetFunction("OnConnect"), null);
            mgr.SetDisConnectCallback(type, main.luaState.GetFunction("OnDisconnect"), null);
            mgr.SetConnectCallback(type, (t, ok) => calls.Add("connect " + t + " " + ok));
            mgr.SetDisConnectCallback(type, t => calls.Add("disconnect " + t));
        }
    }

    private string LuaLog()
    {
        return main.luaState.GetFunction("Log").Invoke<string, string>("|");
    }

    /// <summary>
    /// Runs frames until the condition holds or the deadline passes.
    /// </summary>
    private static bool Pump(Func<bool> until, int milliseconds = 5000)
    {
        // The deadline is wall-clock time, so the wait is bounded however fast frames run. The
        // condition is checked before each frame, so a condition that already holds returns true
        // without running a frame.
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!until())
        {
            if (DateTime.Now > end)
            {
                // Callers wrap the result in Assert.True, so a timeout fails the test instead of
                // hanging it.
                return false;
            }
            EngineLoop.RunFrame(1f / 30f);
            // The short sleep leaves time for socket work between frames instead of spinning.
            Thread.Sleep(2);
        }
        return true;
    }

    /// <summary>
    /// Lets the threads of closed links report on the main thread before the next test resets the
    /// engine.
    /// </summary>
    private static void Settle()
    {
        // The condition is constant false, so this always runs frames for about 100 ms and then
        // returns false, which is ignored.
        Pump(() => false, 100);
    }

    /// <summary>
    /// Starts the game and connects the LOGIC socket to a listener of the test; returns the peer's end.
    /// </summary>
    private TcpClient ConnectToPeer(int throughput)
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            StartGame(throughput, SocketType.LOGIC);
            mgr.BeginConnect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, SocketType.LOGIC);
            // Accepting after BeginConnect still works: a connection that arrives first waits in
            // the listener's queue until it is accepted.
            Task<TcpClient> accepted = listener.AcceptTcpClientAsync();
            Assert.True(Pump(() => mgr.IsConnected(SocketType.LOGIC)));
            return accepted.Result;
        }
        finally
        {
            // Stopping the listener closes only the listening socket. The accepted client returned
            // to the test stays open.
            listener.Stop();
        }
    }

    private static LuaByteBuffer Body(string text)
    {
        return new LuaByteBuffer(Encoding.UTF8.GetBytes(text));
    }

    [Fact]
    public void TcpRoundTripReachesLuaAndDisconnectIsReported()
    {
        using (TcpMsgServer server = new TcpMsgServer(0))
        {
            StartGame(10, SocketType.LOGIC);
            // An IP literal starts the connect. The closed-port test shows that the name localhost
            // makes BeginConnect return false.
            Assert.True(mgr.BeginConnect("127.0.0.1", server.Port, SocketType.LOGIC));
            Assert.True(Pump(() => mgr.IsConnected(SocketType.LOGIC)));

            mgr.SendProtoMsg(3, 5, Body("hello"), SocketType.LOGIC);
            mgr.SendEmptyMsg(4, 6, SocketType.LOGIC);
            // The expected entries are the connect plus one message per send. The replies carry
            // downTag 0 and then 1. The empty message comes back with an empty body, which leaves
            // the trailing space after its downTag.
            Assert.True(Pump(() => LuaLog().Split('|').Length == 3));
            Assert.Equal("connect 1 true|msg 1 0 3 5 0 hello|msg 1 0 4 6 1 ", LuaLog());

            // The asserts follow DisConnect with no Pump, so the status change and both disconnect
            // callbacks must happen within the call.
            mgr.DisConnect(SocketType.LOGIC);
            Assert.Equal(SocketStatus.DisConnect, mgr.GetStatus(SocketType.LOGIC));
            Assert.Equal("connect 1 True|disconnect 1", string.Join("|", calls));
            Assert.EndsWith("|disconnect 1", LuaLog());
            // Sending on a disconnected socket must not throw. Settle then lets any late report
            // land before the test ends.
            mgr.SendEmptyMsg(4, 6, SocketType.LOGIC);
            Settle();
        }
    }

    [Fact]
    public void SentFramesCarryBigEndianFieldsSeqNoAndCyclingUpTag()
    {
        using (TcpClient peer = ConnectToPeer(10))
        {
            peer.ReceiveTimeout = 5000;
            // Sets the seqNo of the next frame. Each frame after it counts up by one.
            mgr.SetSeqNoCursur(0x01020304, SocketType.LOGIC);
            mgr.SendProtoMsg(0x0A0B, 0xC1, Body("abc"), SocketType.LOGIC);
            for (int i = 0; i < 127; i++)
            {
                mgr.SendEmptyMsg(7, 8, SocketType.LOGIC);
            }
            // An up frame is a 4-byte size (bytes after the size field), a 4-byte seqNo, a 2-byte
            // extId, a 1-byte cmd, one byte that is zero here, a 1-byte upTag, then the body, all
            // big-endian. So 'abc' gives 16 bytes with size 12.
            byte[] first = new byte[16];
            peer.GetStream().ReadExactly(first, 0, first.Length);
            Assert.Equal(new byte[] { 0, 0, 0, 12, 1, 2, 3, 4, 0x0A, 0x0B, 0xC1, 0, 0, (byte)'a', (byte)'b', (byte)'c' }, first);

            // An empty frame is the 13-byte header alone, so its size field reads 9.
            byte[] empty = new byte[13];
            for (int i = 1; i < 128; i++)
            {
                peer.GetStream().ReadExactly(empty, 0, empty.Length);
                Assert.Equal(9, empty[3]);
                Assert.Equal(0x01020304 + i, (empty[4] << 24) | (empty[5] << 16) | (empty[6] << 8) | empty[7]);
                // The first frame had upTag 0. The following frames carry 1 up to 126, and the
                // 127th empty frame wraps back to 0, which is why 127 empty frames are sent.
                Assert.Equal(i % 127, empty[12]);
            }
        }
        // Disposing the peer closes its end, and the manager is expected to see the link drop
        // without a DisConnect call.
        Assert.True(Pump(() => !mgr.IsConnected(SocketType.LOGIC)));
        Settle();
    }

    [Fact]
    public void ReceivedFramesAreJoinedAcrossReadsThrottledAndATrickledHeaderDropsTheLink()
    {
        using (TcpClient peer = ConnectToPeer(1))
        {
            // NoDelay sends each Write at once, so with the sleeps the pieces below tend to reach
            // the manager as separate reads.
            peer.NoDelay = true;
            NetworkStream stream = peer.GetStream();
            // M = 8 + 3, extId 0x0102, cmd 7, flag, resultCode 0x0203, upTag, downTag 9, "xyz"
            byte[] split = { 0, 0, 0, 11, 1, 2, 7, 0, 2, 3, 0, 9, (byte)'x', (byte)'y', (byte)'z' };
            // The pieces are bytes 0-4, 5-11, 12 and 13-14. The first cut falls inside extId, the
            // second ends the header, and the body arrives in two parts, so the manager has to
            // join reads for both the header and the body.
            foreach (int[] part in new[] { new[] { 0, 5 }, new[] { 5, 7 }, new[] { 12, 1 }, new[] { 12 + 1, 2 } })
            {
                stream.Write(split, part[0], part[1]);
                Thread.Sleep(30);
            }
            // A header with no body, then one whose size is below the header's.
            stream.Write(new byte[] { 0, 0, 0, 8, 0, 1, 2, 0, 0, 0, 0, 3 });
            // Size 4 is below the 8 header bytes, yet the frame is still delivered with result
            // code 1, extId 1, cmd 3, downTag 4 and an empty body, and the stream stays in step.
            stream.Write(new byte[] { 0, 0, 0, 4, 0, 1, 3, 0, 0, 1, 0, 4 });
            Thread.Sleep(100);

            // All three frames have arrived by now. With throughput 1, one frame hands only the
            // first of them to Lua: result code 0x0203 = 515, extId 0x0102 = 258, cmd 7, downTag
            // 9.
            EngineLoop.RunFrame(1f / 30f);
            Assert.Equal("connect 1 true|msg 1 515 258 7 9 xyz", LuaLog());
            Assert.True(Pump(() => LuaLog().Split('|').Length == 4));
            Assert.EndsWith("|msg 1 0 1 2 3 |msg 1 1 1 3 4 ", LuaLog());

            // Twelve zero bytes, one header's worth, are trickled out over about 300 ms. The
            // expected disconnect shows the manager drops a link whose header arrives this slowly,
            // and it reports the drop to both Lua and C#.
            for (int i = 0; i < 12; i++)
            {
                stream.WriteByte(0);
                Thread.Sleep(25);
            }
            Assert.True(Pump(() => LuaLog().EndsWith("|disconnect 1")));
            Assert.Equal("connect 1 True|disconnect 1", string.Join("|", calls));
        }
        Settle();
    }

    [Fact]
    public void ConnectToAClosedPortFailsWithTheCallbackOverTcpAndKcp()
    {
        // Starting and then stopping a listener yields a port that should be closed for the
        // connects below.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        StartGame(10, SocketType.LOGIN, 11);

        // The name localhost makes BeginConnect return false. An IP literal starts the attempt,
        // and a second BeginConnect on the same type while that attempt is pending returns false.
        Assert.False(mgr.BeginConnect("localhost", closedPort, SocketType.LOGIN));
        Assert.True(mgr.BeginConnect("127.0.0.1", closedPort, SocketType.LOGIN));
        Assert.False(mgr.BeginConnect("127.0.0.1", closedPort, SocketType.LOGIN));
        // Type 11 is the KCP link used with KcpMsgServer below. It reads Connecting right after
        // the call even though nothing listens on the port.
        Assert.True(mgr.BeginConnect("127.0.0.1", closedPort, 11));
        Assert.Equal(SocketStatus.Connecting, mgr.GetStatus(11));
        // There is one failed-connect entry per type, and their order is not fixed, hence
        // Contains. The expected 'connect 0' entries show that LOGIN is type 0.
        Assert.True(Pump(() => calls.Count == 2));

        Assert.Contains("connect 0 False", calls);
        Assert.Contains("connect 11 False", calls);
        Assert.Contains("connect 0 false", LuaLog());
        Assert.Contains("connect 11 false", LuaLog());
        Assert.Equal(SocketStatus.DisConnect, mgr.GetStatus(SocketType.LOGIN));
        Assert.Equal(SocketStatus.DisConnect, mgr.GetStatus(11));

        using (KcpMsgServer server = new KcpMsgServer(0))
        {
            // After a failed connect, the same type can connect again, and a message sent then
            // comes back to Lua.
            Assert.True(mgr.BeginConnect("127.0.0.1", server.Port, 11));
            Assert.True(Pump(() => mgr.IsConnected(11)));
            mgr.SendProtoMsg(3, 5, Body("again"), 11);
            Assert.True(Pump(() => LuaLog().EndsWith(" again")));
        }
        Settle();
    }

    [Fact]
    public void KcpHandshakeRoundTripDisconnectAndLinkLoss()
    {
        KcpMsgServer server = new KcpMsgServer(0);
        try
        {
            StartGame(10, SocketType.BATTLE);
            Assert.True(mgr.BeginConnect("127.0.0.1", server.Port, SocketType.BATTLE));
            // KCP reports Connecting first and Connected only after the handshake has finished
            // while frames run.
            Assert.Equal(SocketStatus.Connecting, mgr.GetStatus(SocketType.BATTLE));
            Assert.True(Pump(() => mgr.IsConnected(SocketType.BATTLE)));
            Assert.Equal(SocketStatus.Connected, mgr.GetStatus(SocketType.BATTLE));

            string large = new string('k', 3000);
            mgr.SendProtoMsg(3, 5, Body("hello"), SocketType.BATTLE);
            mgr.SendProtoMsg(4, 6, Body(large), SocketType.BATTLE);
            Assert.True(Pump(() => LuaLog().Split('|').Length == 3));
            // The second reply carries downTag 1 and the whole 3000-character body.
            Assert.Equal("connect 10 true|msg 10 0 3 5 0 hello|msg 10 0 4 6 1 " + large, LuaLog());
            // The 3013-byte frame takes three segments: four acked in all.
            Assert.Equal(4, mgr.GetStatValue(SocketType.BATTLE, KcpStatistics.StatTypeDown, KcpStatistics.MathTypeTotal));
            // GetStat joins 11 values with '_', the same layout as KcpStatistics.GetSerial in the
            // last test.
            Assert.Equal(11, mgr.GetStat(SocketType.BATTLE).Split('_').Length);

            mgr.DisConnect(SocketType.BATTLE);
            Assert.Equal(SocketStatus.DisConnect, mgr.GetStatus(SocketType.BATTLE));
            Assert.True(mgr.BeginConnect("127.0.0.1", server.Port, SocketType.BATTLE));
            Assert.True(Pump(() => mgr.IsConnected(SocketType.BATTLE)));

            // With the server disposed, the 'lost' message gets no answer, and the link is
            // expected to end under the 300 ms timeout and be reported as a disconnect.
            mgr.SetTimeout(300, SocketType.BATTLE);
            server.Dispose();
            mgr.SendProtoMsg(3, 5, Body("lost"), SocketType.BATTLE);
            Assert.True(Pump(() => calls.Contains("disconnect 10")));
            // Only one disconnect is listed. The manual DisConnect above added none for this KCP
            // socket, so the entry comes from the lost link.
            Assert.Equal("connect 10 True|connect 10 True|disconnect 10", string.Join("|", calls));
            Assert.EndsWith("|connect 10 true|disconnect 10", LuaLog());
            Assert.Equal(SocketStatus.DisConnect, mgr.GetStatus(SocketType.BATTLE));

            // The port is read from the disposed server to bind a new one on it. Assigning the new
            // server to server lets the finally block dispose it.
            server = new KcpMsgServer(server.Port);
            Assert.True(mgr.BeginConnect("127.0.0.1", server.Port, SocketType.BATTLE));
            Assert.True(Pump(() => mgr.IsConnected(SocketType.BATTLE)));
            mgr.SendProtoMsg(3, 5, Body("again"), SocketType.BATTLE);
            Assert.True(Pump(() => LuaLog().EndsWith(" again")));
            Settle();
        }
        finally
        {
            server.Dispose();
        }
    }

    [Fact]
    public void KcpStatisticsGiveCountsMeansDeviationAndVariance()
    {
        KcpStatistics stats = new KcpStatistics();
        // Three uploads give a count of 3 and a maximum of 2.
        stats.Upload(1);
        stats.Upload(1);
        stats.Upload(2);
        // RTT figures come from the second argument. 10, 20 and 30 have a mean of 20, a mean
        // absolute deviation of (10 + 0 + 10) / 3 = 6.67 and a variance of (100 + 0 + 100) / 3 =
        // 66.67.
        stats.Download(1, 10, 100);
        stats.Download(2, 20, 200);
        stats.Download(3, 30, 300);

        Assert.Equal(3, stats.GetValue(KcpStatistics.StatTypeUp, KcpStatistics.MathTypeTotal));
        Assert.Equal(2, stats.GetValue(KcpStatistics.StatTypeUp, KcpStatistics.MathTypeMax));
        Assert.Equal(3, stats.GetValue(KcpStatistics.StatTypeDown, KcpStatistics.MathTypeTotal));
        Assert.Equal(20, stats.GetValue(KcpStatistics.StatTypeRtt, KcpStatistics.MathTypeAverage));
        Assert.Equal(20.0 / 3, stats.GetValue(KcpStatistics.StatTypeRtt, KcpStatistics.MathTypeDeviation), 6);
        Assert.Equal(200.0 / 3, stats.GetValue(KcpStatistics.StatTypeRtt, KcpStatistics.MathTypeVariance), 6);
        // An unknown math type, 9 here, gives 0.
        Assert.Equal(0, stats.GetValue(KcpStatistics.StatTypeRtt, 9));

        CultureInfo culture = CultureInfo.CurrentCulture;
        // The invariant culture fixes '.' as the decimal point and ',' as the group separator, as
        // in 6,666.67. The old culture is restored in finally so later tests are unaffected.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            // The serial has eleven fields. The first three are the counts 3, 3 and 2, then come
            // the RTT figures, then the same measures of the third argument. Its values 100, 200
            // and 300 give a mean of 200.00, a deviation of 66.67 and a variance of 6,666.67.
            Assert.Equal("3_3_2_20.00_20_6.67_66.67_200.00_200_66.67_6,666.67", stats.GetSerial());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
