/*
 * Holds the file names used for in-game update bookkeeping, each computed once by MD5Hash.Get from
 * a fixed string when the class is first used.
 */
using Framework;
using UnityEngine;

namespace Framework.InGameUpdate
{
    public static class InGameUpdateDefs
    {
        /// <summary>
        /// 已经下载的文件列表
        /// </summary>
        public static readonly string kLocalDownloadManifestDataFile = MD5Hash.Get("ingameupdate_localdownloadmanifestdatafile");

        /// <summary>
        /// 断点续传 相关信息的文件
        /// </summary>
        public static readonly string kBreakpointTransferInfoFile = MD5Hash.Get("ingameupdate_breakpointtransferinfo.cfg");
    }
}
