using Framework;
using UnityEngine;

/// <summary>
/// The program's resources provider for the take player, over ResourceCache: it serves what is
/// already loaded there (a take and the resources AMJsonTakeCache.GetTakeResources lists are loaded
/// through ResourceCache before the take plays) and starts no load; a path not loaded gives null.
/// </summary>
public class AMResourceCacheProvider : IAMResourcesPrivider
{
    public Object LoadRes(string path)
    {
        Resource res = ResourceCache.Instance.GetResourceNoLoadIfNotExists(path);
        return res == null ? null : res.GetMainAsset();
    }

    public Object Instantiate(string path)
    {
        GameObject prefab = LoadRes(path) as GameObject;
        return prefab == null ? null : Object.Instantiate(prefab);
    }

    public void DestroyObject(GameObject go)
    {
        Object.Destroy(go);
    }
}
