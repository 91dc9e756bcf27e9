// Stand-in for the Unity engine's UnityEngine.Networking.UnityWebRequestAssetBundle: a GET whose
// handler reads a bundle. The stand-in caches nothing, so the hash and crc change nothing.
using System.IO;

namespace UnityEngine.Networking
{
    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri)
        {
            UnityWebRequest request = new UnityWebRequest(uri, "GET");
            request.downloadHandler = new DownloadHandlerAssetBundle(Path.GetFileName(uri));
            return request;
        }

        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
        {
            return GetAssetBundle(uri);
        }
    }
}
