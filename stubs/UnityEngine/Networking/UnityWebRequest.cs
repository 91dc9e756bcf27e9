// Stand-in for the Unity engine's UnityEngine.Networking.UnityWebRequest: http and https through
// HttpClient on a worker thread; a file path (plain or file://) is read from disk at once. As in the
// engine, isDone turns true no earlier than the frame after SendWebRequest, once the transfer has
// ended. Post sends a form (application/x-www-form-urlencoded) with the headers set on the request.
// A file that cannot be read, or a request that fails or is aborted, is a network error; an
// HTTP status of 400 or more an HTTP error; error then says what went wrong.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private readonly List<KeyValuePair<string, string>> m_Headers = new List<KeyValuePair<string, string>>();
        private byte[] m_Body;
        private Task<Result> m_Transfer;
        private int m_SendFrame;
        private bool m_IsDone;

        private sealed class Result
        {
            public byte[] Data;
            public long Code;
            public string Error;
            public bool NetworkError;
        }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            UnityWebRequest request = new UnityWebRequest(uri, "POST");
            request.downloadHandler = new DownloadHandler();
            request.m_Body = form.data;
            request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            return request;
        }

        public string url { get; set; }

        public string method { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public bool disposeDownloadHandlerOnDispose { get; set; } = true;

        public long responseCode { get; private set; }

        public string error { get; private set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError { get; private set; }

        public bool isDone
        {
            get
            {
                if (!m_IsDone && m_Transfer != null && m_Transfer.IsCompleted && Time.frameCount > m_SendFrame)
                {
                    Finish(m_Transfer.Result);
                }
                return m_IsDone;
            }
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call only returns another operation over the transfer already started.
            // Unity throws an InvalidOperationException when a request is sent twice.
            if (m_Transfer == null)
            {
                m_SendFrame = Time.frameCount;
                m_Transfer = IsHttp(url) ? Task.Run(() => Download(CreateMessage(), m_Cancel.Token)) : Task.FromResult(ReadFile(url));
            }
            return new UnityWebRequestAsyncOperation(this);
        }

        /// <summary>
        /// Each call appends, and no name or value is checked, unlike Unity, which throws an
        /// ArgumentException for a null or empty name. Headers are read only when SendWebRequest
        /// builds the message, so a header set after sending is ignored without error.
        /// </summary>
        public void SetRequestHeader(string name, string value)
        {
            m_Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void Abort()
        {
            if (!isDone)
            {
                m_Cancel.Cancel();
                Finish(new Result { NetworkError = true, Error = "Request aborted" });
            }
        }

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose && downloadHandler != null)
            {
                downloadHandler.Dispose();
            }
        }

        private void Finish(Result result)
        {
            m_IsDone = true;
            responseCode = result.Code;
            error = result.Error;
            isNetworkError = result.NetworkError;
            isHttpError = !result.NetworkError && result.Code >= 400;
            if (downloadHandler != null && result.Data != null)
            {
                downloadHandler.m_Data = result.Data;
            }
        }

        private static bool IsHttp(string url)
        {
            return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        private HttpRequestMessage CreateMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
            if (m_Body != null)
            {
                message.Content = new ByteArrayContent(m_Body);
            }
            foreach (KeyValuePair<string, string> header in m_Headers)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private static async Task<Result> Download(HttpRequestMessage message, CancellationToken cancel)
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.SendAsync(message, cancel))
                {
                    Result result = new Result { Code = (long)response.StatusCode, Data = await response.Content.ReadAsByteArrayAsync(cancel) };
                    if (result.Code >= 400)
                    {
                        result.Error = "HTTP/1.1 " + result.Code + " " + response.ReasonPhrase;
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                return new Result { NetworkError = true, Error = "Cannot connect to destination host: " + e.Message };
            }
        }

        private static Result ReadFile(string url)
        {
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            if (path.Length > 2 && path[0] == '/' && path[2] == ':')
            {
                path = path.Substring(1);
            }
            try
            {
                return new Result { Code = 200, Data = File.ReadAllBytes(path) };
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return new Result { NetworkError = true, Error = "Cannot read file " + path + ": " + e.Message };
            }
        }
    }
}
