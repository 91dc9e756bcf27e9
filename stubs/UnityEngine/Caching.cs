// Stand-in for the Unity engine's UnityEngine.Caching: the settings of the bundle cache. The stand-in
// keeps no bundles on disk (a request with a hash downloads like one without), so the cache stays
// empty and ClearCache has nothing to delete.
namespace UnityEngine
{
    public static class Caching
    {
        private static readonly Cache.Settings s_Default = new Cache.Settings();

        public static bool compressionEnabled { get; set; } = true;

        /// <summary>
        /// A handle: writing to a copy changes the shared cache.
        /// </summary>
        public static Cache defaultCache
        {
            get { return new Cache(s_Default); }
        }

        public static bool ClearCache()
        {
            return true;
        }
    }
}
