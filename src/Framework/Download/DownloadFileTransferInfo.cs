using System;

namespace Framework.Download
{
    /// <summary>
    /// A file of a transfer, with the bytes of it received so far into the temp root. These are
    /// what the breakpoint file keeps.
    /// </summary>
    [Serializable]
    public class DownloadFileTransferInfo
    {
        public string path;
        public string md5;
        public long size;
        public string ver;
        public long receivedBytes;
    }
}
