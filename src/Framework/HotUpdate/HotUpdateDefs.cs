/*
 * Holds the file names and data shapes used by hot update. Two of the names are MD5Hash.Get
 * results, computed once when the class is first used, while the package version file name is a
 * plain constant. The serializable classes carry a cached version with its file list, the project
 * manifest response with its asset list, and the version manifest response.
 */
using System;
using Framework.Download;

namespace Framework.HotUpdate
{
    public static class HotUpdateDefs
    {
        /// <summary>
        /// 热更断点续传信息文件的名字
        /// </summary>
        public readonly static string kBreakpointTransferInfoFile = MD5Hash.Get("hotupdate_breakpoint_transfer_info.cfg");
        /// <summary>
        /// 包内文件版本信息文件
        /// </summary>
        public readonly static string kPackageVersionFile = "version";
        /// <summary>
        ///  根据版本信息缓存的资源文件列表和版本号
        /// </summary>
        public readonly static string kLocalCacheVersionDataFile = MD5Hash.Get("localcache_versiondata");
    }

    [Serializable]
    public class LocalCacheVersionData
    {
        public string version;
        public string[] fileNames;
    }

    [Serializable]
    public class ResponseProjectManifestData
    {
        public string appUrl;
        public DownloadFileInfo[] assets;
        public string packageUrl;
        public string packageUrl_backup;
        public string remoteManifestUrl;
        public string remoteVersionUrl;
        public string version;
        public string versionName;
    }

    [Serializable]
    public class ResponseVersionManifestData
    {
        public string version;
    }
}
