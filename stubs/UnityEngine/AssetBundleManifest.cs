// Stand-in for the Unity engine's UnityEngine.AssetBundleManifest: bundle names with their hashes
// and dependencies, as a "manifest" asset of a stand-in bundle lists them (see AssetBundle.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        private readonly List<string> m_Names = new List<string>();
        private readonly Dictionary<string, Hash128> m_Hashes = new Dictionary<string, Hash128>();
        private readonly Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();

        internal void Add(string bundleName, Hash128 hash, string[] dependencies)
        {
            m_Names.Add(bundleName);
            m_Hashes[bundleName] = hash;
            m_Dependencies[bundleName] = dependencies;
        }

        public string[] GetAllAssetBundles()
        {
            return m_Names.ToArray();
        }

        /// <summary>
        /// Empty for a bundle the manifest does not list.
        /// </summary>
        public string[] GetDirectDependencies(string assetBundleName)
        {
            string[] dependencies;
            return m_Dependencies.TryGetValue(assetBundleName, out dependencies) ? (string[])dependencies.Clone() : new string[0];
        }

        /// <summary>
        /// The direct dependencies, then theirs, each bundle once.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            for (int i = -1; i < all.Count; i++)
            {
                foreach (string dependency in GetDirectDependencies(i < 0 ? assetBundleName : all[i]))
                {
                    if (dependency != assetBundleName && !all.Contains(dependency))
                    {
                        all.Add(dependency);
                    }
                }
            }
            return all.ToArray();
        }

        /// <summary>
        /// The zero hash for a bundle the manifest does not list.
        /// </summary>
        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 hash;
            return m_Hashes.TryGetValue(assetBundleName, out hash) ? hash : new Hash128();
        }
    }
}
