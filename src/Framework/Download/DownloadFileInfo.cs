using System;

namespace Framework.Download
{
    /// <summary>
    /// One file of a download manifest: its path under the package url and the local resource
    /// root, its md5, its size in bytes and its version.
    /// </summary>
    [Serializable]
    public class DownloadFileInfo
    {
        public string path;
        public string md5;
        public long size;
        public string ver;
    }
}
