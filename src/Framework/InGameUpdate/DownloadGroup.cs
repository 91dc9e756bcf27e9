/*
 * Pairs a group key with the list of DownloadFileInfo entries it names; both are stored exactly as
 * passed in.
 */
using Framework.Download;
using System.Collections.Generic;

namespace Framework.InGameUpdate
{
    class DownloadGroup
    {
        public string groupKey;
        public List<DownloadFileInfo> downloadList;

        public DownloadGroup(string groupKey, List<DownloadFileInfo> downloadList)
        {
            this.groupKey = groupKey;
            this.downloadList = downloadList;
        }
    }
}
