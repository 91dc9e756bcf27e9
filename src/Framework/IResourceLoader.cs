namespace Framework
{
    /// <summary>
    /// Loads Resources for ResourceCache and reports each one to ResourceCache.OnResourceDone.
    /// </summary>
    public interface IResourceLoader
    {
        void LoadResource(Resource res);

        bool IsLoading(Resource res);

        /// <summary>
        /// Withdraws a resource whose load has not started.
        /// </summary>
        void RemoveResource(Resource res);
    }
}
