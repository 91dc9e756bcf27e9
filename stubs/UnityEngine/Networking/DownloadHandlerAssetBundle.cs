// Stand-in for the Unity engine's UnityEngine.Networking.DownloadHandlerAssetBundle: the received
// bytes read as a stand-in bundle (see AssetBundle.cs), once; null when they are not one.
namespace UnityEngine.Networking
{
    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        private readonly string m_Name;
        private AssetBundle m_Bundle;

        internal DownloadHandlerAssetBundle(string name)
        {
            m_Name = name;
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && m_Data != null)
                {
                    m_Bundle = AssetBundle.FromBytes(m_Data, m_Name);
                }
                return m_Bundle;
            }
        }

        public static AssetBundle GetContent(UnityWebRequest www)
        {
            return ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle;
        }
    }
}
