namespace Framework
{
    /// <summary>
    /// How resources are loaded: DIRECT reads plain files; any other value loads asset bundles.
    /// </summary>
    public enum ResourceLoadMode
    {
        DIRECT = 0,
    }
}
