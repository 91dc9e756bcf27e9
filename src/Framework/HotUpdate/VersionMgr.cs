using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Framework.HotUpdate
{
    /// <summary>
    /// Keeps the list of resource files cached under the local resource root and the version they
    /// belong to (LocalCacheVersionData), in the file kLocalCacheVersionDataFile there. The version
    /// is the package's, read from the file kPackageVersionFile (a ResponseVersionManifestData) in
    /// streamingAssetsPath. Used from the thread that moves downloaded files.
    /// </summary>
    public class VersionMgr : Singleton<VersionMgr>
    {
        private readonly LocalCacheVersionData _localCacheVersionData;

        public VersionMgr()
        {
            string path = LocalCacheVersionDataPath;
            _localCacheVersionData = File.Exists(path)
                ? JsonUtility.FromJson<LocalCacheVersionData>(File.ReadAllText(path))
                : new LocalCacheVersionData { version = string.Empty, fileNames = new string[0] };
        }

        private static string LocalCacheVersionDataPath
        {
            get { return FileUtils.LocalResRootPath + HotUpdateDefs.kLocalCacheVersionDataFile; }
        }

        /// <summary>
        /// Adds the file's path (relative to the local resource root) to the cached files.
        /// </summary>
        public void UpdateLocalCacheData(string path)
        {
            List<string> fileNames = new List<string>(_localCacheVersionData.fileNames);
            if (!fileNames.Contains(path))
            {
                fileNames.Add(path);
                _localCacheVersionData.fileNames = fileNames.ToArray();
            }
        }

        /// <summary>
        /// Sets the cached files' version to the package's; empty when the package has no version file.
        /// </summary>
        public void UpdateLocalVersionData()
        {
            string path = Application.streamingAssetsPath + "/" + HotUpdateDefs.kPackageVersionFile;
            _localCacheVersionData.version = File.Exists(path)
                ? JsonUtility.FromJson<ResponseVersionManifestData>(File.ReadAllText(path)).version
                : string.Empty;
        }

        public void SaveLocalCacheVersionData()
        {
            string path = LocalCacheVersionDataPath;
            FileUtils.Instance.CheckDirExistsForFile(path);
            FileUtils.Instance.WriteFile(JsonUtility.ToJson(_localCacheVersionData), path);
        }
    }
}
