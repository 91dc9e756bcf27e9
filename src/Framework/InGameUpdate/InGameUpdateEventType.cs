namespace Framework.InGameUpdate
{
    /// <summary>
    /// The events InGameUpdateMgr raises through EventCenter and hands on to Lua. Their values are
    /// EventCenter ids, set apart from other ids by starting at 10000.
    /// </summary>
    public enum InGameUpdateEventType
    {
        RequestDownloadManifestFailed = 10000,
        RequestDownloadManifestSuccess,
        StartDownloadNotify,
        DiskSpaceInsufficient,
        GroupDownloadProgress,
        GroupDownloadFail,
        GroupDownloadSuccess,
    }
}
