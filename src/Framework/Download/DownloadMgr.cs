using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using UnityEngine;

namespace Framework.Download
{
    /// <summary>
    /// Resumable downloads into a temp root. A transfer is a set of files (StartContinueTransfer);
    /// what was received of each is kept in the breakpoint file under the temp root when
    /// SaveTransferProgress is called, so that a later transfer of the same files (same path and
    /// md5) goes on from there, asking the server for the rest with a Range header. One worker
    /// thread fetches the queued files one after another while the service runs; each task's end
    /// is reported on the main thread. A failed task stops the service and stays first in the
    /// queue: StartService tries it again and then goes on with the rest.
    /// </summary>
    public class DownloadMgr
    {
        [Serializable]
        private class TransferProgress
        {
            public DownloadFileTransferInfo[] files;
        }

        private static readonly HttpClient _client = new HttpClient();

        private readonly string _tempRoot;
        private readonly string _breakpointFile;
        private readonly object _lock = new object();
        private List<DownloadFileTransferInfo> _transferFiles = new List<DownloadFileTransferInfo>();
        private readonly Queue<DownloadTask> _queue = new Queue<DownloadTask>();
        private Action<DownloadTask> _onEachFile;
        private MainThreadRunner _mainThread;
        private Thread _worker;
        private bool _running;
        private long _totalBytesToReceive;
        private long _totalReceivedBytes;

        public DownloadMgr(string tempRoot, string breakpointFileName)
        {
            _tempRoot = tempRoot;
            _breakpointFile = tempRoot + breakpointFileName;
        }

        public long TotalBytesToReceive
        {
            get { return Interlocked.Read(ref _totalBytesToReceive); }
        }

        /// <summary>
        /// Grows while files are received; readable from any thread.
        /// </summary>
        public long TotalReceivedBytes
        {
            get { return Interlocked.Read(ref _totalReceivedBytes); }
        }

        public DownloadFileTransferInfo[] AllTransferFiles
        {
            get { return _transferFiles.ToArray(); }
        }

        /// <summary>
        /// Makes the files the transfer, taking from the breakpoint file what was received of each
        /// (when its md5 is the same and its temp file still has those bytes), and sets the totals.
        /// Returns the paths of the files not yet complete.
        /// </summary>
        public List<string> StartContinueTransfer(List<DownloadFileInfo> files)
        {
            Dictionary<string, DownloadFileTransferInfo> saved = LoadTransferProgress();
            List<DownloadFileTransferInfo> transferFiles = new List<DownloadFileTransferInfo>();
            List<string> remaining = new List<string>();
            long total = 0;
            long received = 0;
            foreach (DownloadFileInfo file in files)
            {
                DownloadFileTransferInfo info;
                if (!saved.TryGetValue(file.path, out info) || info.md5 != file.md5 || info.size != file.size
                    || !File.Exists(_tempRoot + file.path) || new FileInfo(_tempRoot + file.path).Length != info.receivedBytes)
                {
                    info = new DownloadFileTransferInfo { path = file.path, md5 = file.md5, size = file.size, ver = file.ver };
                }
                transferFiles.Add(info);
                total += info.size;
                received += info.receivedBytes;
                if (info.receivedBytes < info.size)
                {
                    remaining.Add(info.path);
                }
            }
            _transferFiles = transferFiles;
            Interlocked.Exchange(ref _totalBytesToReceive, total);
            Interlocked.Exchange(ref _totalReceivedBytes, received);
            return remaining;
        }

        public void StartService()
        {
            lock (_lock)
            {
                _running = true;
                StartWorker();
            }
        }

        /// <summary>
        /// The file being received is finished first.
        /// </summary>
        public void StopService()
        {
            lock (_lock)
            {
                _running = false;
            }
        }

        /// <summary>
        /// Queues the files of the transfer (paths from StartContinueTransfer), to be fetched from
        /// baseUrl + path into saveRoot + path. Called on the main thread; onEachFile is called
        /// there for each task that ends.
        /// </summary>
        public void AsyncDownloadList(List<string> files, string baseUrl, string saveRoot, Action<DownloadTask> onEachFile)
        {
            _mainThread = MainThreadRunner.Instance;
            lock (_lock)
            {
                _onEachFile = onEachFile;
                foreach (string path in files)
                {
                    DownloadFileTransferInfo info = _transferFiles.Find(f => f.path == path);
                    _queue.Enqueue(new DownloadTask { status = DownloadStatus.Waiting, url = baseUrl + path, file = saveRoot + path, info = info });
                }
                StartWorker();
            }
        }

        /// <summary>
        /// Writes the breakpoint file.
        /// </summary>
        public void SaveTransferProgress(string reason)
        {
            lock (_lock)
            {
                FileUtils.Instance.CheckDirExistsForFile(_breakpointFile);
                FileUtils.Instance.WriteFile(JsonUtility.ToJson(new TransferProgress { files = _transferFiles.ToArray() }), _breakpointFile);
            }
            CLogger.Log("DownloadMgr::SaveTransferProgress() - " + reason);
        }

        /// <summary>
        /// Stops the service and drops the transfer and the queue; the object can start another
        /// transfer afterwards.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                _running = false;
                _queue.Clear();
                _transferFiles = new List<DownloadFileTransferInfo>();
                Interlocked.Exchange(ref _totalBytesToReceive, 0);
                Interlocked.Exchange(ref _totalReceivedBytes, 0);
            }
        }

        private Dictionary<string, DownloadFileTransferInfo> LoadTransferProgress()
        {
            Dictionary<string, DownloadFileTransferInfo> saved = new Dictionary<string, DownloadFileTransferInfo>();
            if (File.Exists(_breakpointFile))
            {
                foreach (DownloadFileTransferInfo info in JsonUtility.FromJson<TransferProgress>(File.ReadAllText(_breakpointFile)).files)
                {
                    saved[info.path] = info;
                }
            }
            return saved;
        }

        /// <summary>
        /// Called under the lock.
        /// </summary>
        private void StartWorker()
        {
            if (_running && _worker == null && _queue.Count > 0)
            {
                _worker = new Thread(Run);
                _worker.IsBackground = true;
                _worker.Start();
            }
        }

        private void Run()
        {
            while (true)
            {
                DownloadTask task;
                Action<DownloadTask> onEachFile;
                lock (_lock)
                {
                    if (!_running || _queue.Count == 0)
                    {
                        _worker = null;
                        return;
                    }
                    task = _queue.Peek();
                    onEachFile = _onEachFile;
                }
                Download(task);
                lock (_lock)
                {
                    if (task.status == DownloadStatus.Complete)
                    {
                        _queue.Dequeue();
                    }
                    else
                    {
                        _running = false;
                    }
                }
                _mainThread.RunOnMainThread(() => onEachFile(task));
            }
        }

        /// <summary>
        /// Appends to the bytes received of the file before, when the server sends the rest.
        /// </summary>
        private void Download(DownloadTask task)
        {
            DownloadFileTransferInfo info = task.info;
            task.status = DownloadStatus.Downloading;
            task.errorCode = 0;
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, task.url))
                {
                    if (info.receivedBytes > 0)
                    {
                        request.Headers.Range = new RangeHeaderValue(info.receivedBytes, null);
                    }
                    using (HttpResponseMessage response = _client.Send(request, HttpCompletionOption.ResponseHeadersRead))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            task.errorCode = (int)response.StatusCode;
                            task.status = DownloadStatus.Failed;
                            return;
                        }
                        if (response.StatusCode != HttpStatusCode.PartialContent)
                        {
                            Interlocked.Add(ref _totalReceivedBytes, -info.receivedBytes);
                            info.receivedBytes = 0;
                        }
                        Receive(response, task.file, info);
                    }
                }
                task.status = info.receivedBytes >= info.size ? DownloadStatus.Complete : DownloadStatus.Failed;
            }
            catch (Exception e)
            {
                // Any failure ends the task, not the worker thread (which would end the process).
                CLogger.LogWarn("DownloadMgr::Download() - " + task.url + ": " + e.Message);
                task.status = DownloadStatus.Failed;
            }
        }

        private void Receive(HttpResponseMessage response, string path, DownloadFileTransferInfo info)
        {
            FileUtils.Instance.CheckDirExistsForFile(path);
            using (Stream body = response.Content.ReadAsStream())
            using (FileStream file = new FileStream(path, info.receivedBytes > 0 ? FileMode.Append : FileMode.Create))
            {
                byte[] buffer = new byte[16384];
                int read;
                while ((read = body.Read(buffer, 0, buffer.Length)) > 0)
                {
                    file.Write(buffer, 0, read);
                    info.receivedBytes += read;
                    Interlocked.Add(ref _totalReceivedBytes, read);
                }
            }
        }
    }
}
