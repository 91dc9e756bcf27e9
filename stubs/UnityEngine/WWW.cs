// Stand-in for the Unity engine's UnityEngine.WWW: a GET (a POST with a form) through the UnityWebRequest stand-in (http,
// https or a file path), waited for by yielding it. On success error is null and the payload is
// read as bytes, text, a texture (a PNG gives its size), a stand-in bundle or an audio clip.
using System;
using System.IO;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly UnityWebRequest m_Request;
        private AssetBundle m_Bundle;

        public WWW(string url)
        {
            this.url = url;
            m_Request = new UnityWebRequest(url, "GET");
            m_Request.downloadHandler = new DownloadHandler();
            m_Request.SendWebRequest();
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_Request = UnityWebRequest.Post(url, form);
            m_Request.SendWebRequest();
        }

        public string url { get; private set; }

        public override bool keepWaiting
        {
            get { return !m_Request.isDone; }
        }

        public bool isDone
        {
            get { return m_Request.isDone; }
        }

        public string error
        {
            get { return isDone ? m_Request.error : null; }
        }

        public byte[] bytes
        {
            get { return isDone && m_Request.downloadHandler.data != null ? m_Request.downloadHandler.data : new byte[0]; }
        }

        public string text
        {
            get { return isDone ? m_Request.downloadHandler.text ?? "" : ""; }
        }

        /// <summary>
        /// A new texture each time it is read.
        /// </summary>
        public Texture2D texture
        {
            get { return AssetBundle.TextureFromBytes(bytes); }
        }

        public AssetBundle assetBundle
        {
            get { return m_Bundle ?? (m_Bundle = AssetBundle.FromBytes(bytes, Path.GetFileName(url))); }
        }

        public AudioClip GetAudioClip()
        {
            return new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
        }

        public void Dispose()
        {
            m_Request.Dispose();
        }
    }
}
