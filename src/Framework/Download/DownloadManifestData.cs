using System;

namespace Framework.Download
{
    /// <summary>
    /// A download manifest, read and written with JsonUtility: its version, its files, and the
    /// url the files are downloaded from (packageUrl, or packageUrl_backup from the source server).
    /// </summary>
    [Serializable]
    public class DownloadManifestData
    {
        public string version;
        public DownloadFileInfo[] assets;
        public string packageUrl;
        public string packageUrl_backup;

        /// <summary>
        /// The file with the path, or null.
        /// </summary>
        public DownloadFileInfo Find(string path)
        {
            for (int i = 0; i < assets.Length; i++)
            {
                if (assets[i].path == path)
                {
                    return assets[i];
                }
            }
            return null;
        }
    }
}
