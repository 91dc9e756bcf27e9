// Stand-in for the game's servers, for runs: starts the TCP message server, the KCP/UDP server and
// the HTTP file server (serving the folder --http-root, default the current one) on 127.0.0.1 and
// serves until Ctrl+C (SIGINT) or SIGTERM.
//   Servers [--tcp PORT] [--kcp PORT] [--http PORT] [--http-root DIR]   (port 0, the default, takes any free port)
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int tcpPort = 0;
            int kcpPort = 0;
            int httpPort = 0;
            string httpRoot = ".";
            for (int i = 0; i < args.Length; i += 2)
            {
                if (i + 1 < args.Length && args[i] == "--tcp")
                {
                    tcpPort = int.Parse(args[i + 1]);
                }
                else if (i + 1 < args.Length && args[i] == "--kcp")
                {
                    kcpPort = int.Parse(args[i + 1]);
                }
                else if (i + 1 < args.Length && args[i] == "--http")
                {
                    httpPort = int.Parse(args[i + 1]);
                }
                else if (i + 1 < args.Length && args[i] == "--http-root")
                {
                    httpRoot = args[i + 1];
                }
                else
                {
                    Console.Error.WriteLine("usage: Servers [--tcp PORT] [--kcp PORT] [--http PORT] [--http-root DIR]");
                    return 2;
                }
            }

            using (TcpMsgServer tcp = new TcpMsgServer(tcpPort))
            using (KcpMsgServer kcp = new KcpMsgServer(kcpPort))
            using (HttpFileServer http = new HttpFileServer(httpPort, httpRoot))
            {
                Console.WriteLine("tcp 127.0.0.1:" + tcp.Port);
                Console.WriteLine("kcp 127.0.0.1:" + kcp.Port);
                Console.WriteLine("http 127.0.0.1:" + http.Port);
                ManualResetEvent stop = new ManualResetEvent(false);
                Action<PosixSignalContext> onSignal = context =>
                {
                    context.Cancel = true;
                    stop.Set();
                };
                using (PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
                using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal))
                {
                    stop.WaitOne();
                }
            }
            return 0;
        }
    }
}
