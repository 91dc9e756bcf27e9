namespace Framework.InGameUpdate
{
    /// <summary>
    /// Where a group's files stand against the remote manifest.
    /// </summary>
    public enum AssetsDownloadState
    {
        DidNotDownloaded,
        Downloading,
        Latest,
        HasNewUpdate,
    }
}
