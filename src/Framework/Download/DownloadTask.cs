namespace Framework.Download
{
    /// <summary>
    /// The download of one file from url into file. A failed task has errorCode set to the HTTP
    /// status of the answer, or 0 when no complete answer came (no connection, or the transfer
    /// broke off before the file's size was received).
    /// </summary>
    public class DownloadTask
    {
        public DownloadStatus status;
        public string url;
        public string file;
        public int errorCode;
        public DownloadFileTransferInfo info;
    }
}
