namespace Framework
{
    /// <summary>
    /// The kind of file FileUtils resolves: the ResourceType codes, plus Direct for a file loaded
    /// as an asset by path.
    /// </summary>
    public class FileType
    {
        public const int AssetBundle = ResourceType.ASSET_BUNDLE;
        public const int Direct = -1;
    }
}
