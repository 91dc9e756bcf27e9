/*
 * Keeps the asset bundle manifest taken from a loaded Resource and answers questions about bundle
 * hashes and dependencies. InitMainManifest must run first with a successful resource: it retains
 * the resource, casts its asset to the manifest and counts how many bundles directly depend on
 * each bundle. Query methods accept names with or without the bundle extension and add it before
 * asking the manifest. Dependency lists come back with the extension removed. Before
 * initialisation GetReferencedCount returns 0, the dependency methods return null and
 * GetAssetBundleHash128 returns false.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
public class AssetBundleDependency : Singleton<AssetBundleDependency>
{
    AssetBundleManifest mainManifest = null;
    /// <summary>
    /// Holds the manifest resource, which InitMainManifest retains.
    /// </summary>
    Resource mainManifestRes = null;

    //  每个AB的引用计数保存
    Dictionary<string, int> assetBundleReferencedCounts = new Dictionary<string, int>();

    public AssetBundleManifest MainManifest
    {
        get { return mainManifest; }
    }

    /// <summary>
    /// A failed resource leaves everything unchanged. A second successful call adds onto the
    /// existing counts because the dictionary is never cleared.
    /// </summary>
    public void InitMainManifest(Resource res)
    {
        if (res.IsSuccess)
        {
            mainManifestRes = res;
            mainManifestRes.Retain();
            // The `as` cast yields null if the asset is not an AssetBundleManifest.
            mainManifest = mainManifestRes.GetAsset(null, null) as AssetBundleManifest;
            foreach (string name in mainManifest.GetAllAssetBundles())           //  当前Manifest中所有的assetbundle列表
            {
                foreach(string depname in mainManifest.GetDirectDependencies(name))           //  当前Manifest中所有的assetbundle的dependency
                {
                    if (assetBundleReferencedCounts.ContainsKey(depname))       //  如果依赖集合中有这个assetbundle
                    {
                        assetBundleReferencedCounts[depname]++;                 //  统计值累加
                    }
                    else
                    {
                        assetBundleReferencedCounts[depname] = 1;               //  否存则为第一次，统计值为1
                    }
                }
                
            }
        }
    }

    //  计数
    public int GetReferencedCount(string assetBundlePath)
    {
        if (mainManifest == null)
        {
            return 0;
        }
        // Counts are keyed with the extension, so a bare name is given the extension before the
        // lookup.
        assetBundlePath = GetAssetBundleNameByAssetPath(assetBundlePath);
        if (assetBundleReferencedCounts.ContainsKey(assetBundlePath))
        {
            return assetBundleReferencedCounts[assetBundlePath];
        }
        return 0;
    }

    /// <summary>
    /// 获取AssetBundle的hash码字符串
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <returns></returns>
    public string GetAssetBundleHash(string assetBundleName)
    {
        return mainManifest.GetAssetBundleHash(assetBundleName).ToString();
    }

    /// <summary>
    /// Returns false with a default Hash128 only when no manifest is loaded. It does not check
    /// whether the bundle exists in the manifest.
    /// </summary>
    public bool GetAssetBundleHash128(string assetBundleName, out Hash128 hash)
    {
        if (mainManifest != null)
        {
            hash = mainManifest.GetAssetBundleHash(assetBundleName);
            return true;
        }

        hash = new Hash128();
        return false;
    }

    /// <summary>
    /// 获取某个AssetBundle所依赖的AB列表
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <returns></returns>
    public string[] GetDirectDependencies(string assetBundleName)
    {
        if (mainManifest == null)
        {
            return null;
        }
        // Callers may pass either form of the name, because the manifest is queried with the
        // extension attached.
        assetBundleName = GetAssetBundleNameByAssetPath(assetBundleName);
        string[] names = mainManifest.GetDirectDependencies(assetBundleName);
        List<string> names2 = new List<string>(names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            // Replace removes every occurrence of the extension text, not only a trailing one.
            // Callers therefore get names in the same bare form they may pass back in.
            names2.Add(names[i].Replace(FileUtils.ASSET_BUNDLE_EXTENSION, string.Empty));
        }
        return names2.ToArray();
    }

    /// <summary>
    /// 获取某个AssetBundle所依赖的AB列表（递归包含依赖AB的依赖项）
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <returns></returns>
    public string[] GetAllDependencies(string assetBundleName)
    {
        if (mainManifest == null)
        {
            return null;
        }
        assetBundleName = GetAssetBundleNameByAssetPath(assetBundleName);
        // Unlike GetDirectDependencies, the manifest returns the dependencies of dependencies as
        // well, in one flat array.
        string[] names = mainManifest.GetAllDependencies(assetBundleName);
        List<string> names2 = new List<string>(names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            names2.Add(names[i].Replace(FileUtils.ASSET_BUNDLE_EXTENSION, string.Empty));
        }
        return names2.ToArray();
    }


    /// <summary>
    /// A name that already ends with the extension is returned unchanged; any other name gets it
    /// appended. A null path throws NullReferenceException from EndsWith.
    /// </summary>
    public string GetAssetBundleNameByAssetPath(string assetPath)
    {
        if (assetPath.EndsWith(FileUtils.ASSET_BUNDLE_EXTENSION))
        {
            return assetPath;
        }
        return assetPath + FileUtils.ASSET_BUNDLE_EXTENSION;
    }
}
}
