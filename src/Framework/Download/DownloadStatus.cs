/*
 * A download task's state: queued, being fetched, then complete or failed.
 */
namespace Framework.Download
{
    public enum DownloadStatus
    {
        Waiting,
        Downloading,
        Complete,
        Failed,
    }
}
