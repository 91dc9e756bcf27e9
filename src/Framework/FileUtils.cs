using System.IO;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Where resource files are. A file downloaded into the local resource root (under
    /// persistentDataPath) is taken before the one the game ships under streamingAssetsPath.
    /// </summary>
    public class FileUtils : Singleton<FileUtils>
    {
        public const string ASSET_BUNDLE_EXTENSION = ".ab";

        /// <summary>
        /// 本地资源根目录，下载的资源移到这里
        /// </summary>
        public static string LocalResRootPath
        {
            get { return Application.persistentDataPath + "/res/"; }
        }

        /// <summary>
        /// 下载中的临时目录，下载完成后移到LocalResRootPath
        /// </summary>
        public static string LocalTempResRootPath2
        {
            get { return Application.persistentDataPath + "/res_temp2/"; }
        }

        /// <summary>
        /// A bundle path gets the bundle extension unless it has it. A Direct path is a file path;
        /// every other type gets a file:// url for WWW and UnityWebRequest.
        /// </summary>
        public string FullPathForFile(string resPath, int fileType)
        {
            if (fileType == FileType.AssetBundle && !resPath.EndsWith(ASSET_BUNDLE_EXTENSION))
            {
                resPath += ASSET_BUNDLE_EXTENSION;
            }
            string path = LocalResRootPath + resPath;
            if (!File.Exists(path))
            {
                path = Application.streamingAssetsPath + "/" + resPath;
            }
            return fileType == FileType.Direct ? path : "file://" + path;
        }

        /// <summary>
        /// Bundles name their assets by path in lower case, with forward slashes.
        /// </summary>
        public string GetAssetNameInBundle(string assetPath)
        {
            return assetPath.Replace('\\', '/').ToLowerInvariant();
        }

        public void CheckDirExistsForFile(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        public void WriteFile(string content, string filePath)
        {
            File.WriteAllText(filePath, content);
        }
    }
}
