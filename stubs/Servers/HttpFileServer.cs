// Stand-in for the game's HTTP servers (the CDN holding the download manifest and the resource
// files, and the web server taking form posts), on 127.0.0.1, HTTP/1.1, one request a connection.
// GET /some/path?query answers the file some/path under the root folder (404 when there is none,
// or when the path leaves the root); "Range: bytes=N-" answers 206 with the bytes from N on. POST
// answers 200 with the request's body as it came. Requests lists each request as "METHOD /path",
// plus " bytes=N-" for a range. Connections are served on the thread pool; Dispose stops it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Servers
{
    public sealed class HttpFileServer : IDisposable
    {
        private readonly string root;
        private readonly TcpListener listener;
        private readonly Task accepting;
        private readonly List<string> requests = new List<string>();

        /// <summary>
        /// Serves the files under root on the port; 0 takes any free one (see Port).
        /// </summary>
        public HttpFileServer(int port, string root)
        {
            this.root = Path.GetFullPath(root);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            accepting = Accept();
        }

        public int Port { get; private set; }

        public string[] Requests
        {
            get
            {
                lock (requests)
                {
                    return requests.ToArray();
                }
            }
        }

        /// <summary>
        /// Ends when the listener stops.
        /// </summary>
        private async Task Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(client));
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string[] requestLine = ReadLine(stream).Split(' ');
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                    {
                        int colon = line.IndexOf(':');
                        headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    string length;
                    byte[] body = new byte[headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
                    stream.ReadExactly(body, 0, body.Length);
                    Answer(stream, requestLine[0], requestLine[1], headers, body);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is FormatException
                    || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    // The client closed, the server stopped, or the request was not HTTP.
                }
            }
        }

        private void Answer(Stream stream, string method, string target, Dictionary<string, string> headers, byte[] body)
        {
            string path = Uri.UnescapeDataString(target.Split('?')[0]);
            string range;
            headers.TryGetValue("Range", out range);
            lock (requests)
            {
                requests.Add(method + " " + path + (range != null ? " " + range : ""));
            }
            if (method == "POST")
            {
                Write(stream, "200 OK", null, body, 0);
                return;
            }
            string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
            if (method != "GET" || !file.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(file))
            {
                Write(stream, "404 Not Found", null, new byte[0], 0);
                return;
            }
            byte[] data = File.ReadAllBytes(file);
            long from;
            if (range != null && range.StartsWith("bytes=") && range.EndsWith("-") && long.TryParse(range.Substring(6, range.Length - 7), out from) && from < data.Length)
            {
                Write(stream, "206 Partial Content", "Content-Range: bytes " + from + "-" + (data.Length - 1) + "/" + data.Length, data, (int)from);
            }
            else
            {
                Write(stream, "200 OK", null, data, 0);
            }
        }

        private static void Write(Stream stream, string status, string header, byte[] data, int offset)
        {
            string head = "HTTP/1.1 " + status + "\r\nContent-Length: " + (data.Length - offset) + "\r\nConnection: close\r\n"
                + (header != null ? header + "\r\n" : "") + "\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(data, offset, data.Length - offset);
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != '\n')
            {
                if (b < 0)
                {
                    throw new EndOfStreamException();
                }
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }

        public void Dispose()
        {
            listener.Stop();
            accepting.Wait();
        }
    }
}
