// Stand-in for the Unity engine's UnityEngine.Networking.DownloadHandler: the bytes a request
// received, and those bytes as UTF-8 text.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;

        internal DownloadHandler()
        {
        }

        public byte[] data
        {
            get { return m_Data; }
        }

        public string text
        {
            get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); }
        }

        public virtual void Dispose()
        {
        }
    }
}
