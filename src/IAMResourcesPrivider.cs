using UnityEngine;

/// <summary>
/// Where a take player gets its resources: the take file and textures (LoadRes), copies of prefabs
/// (Instantiate), and where the copies it owns go when it is done with them (DestroyObject).
/// </summary>
public interface IAMResourcesPrivider
{
    Object LoadRes(string path);

    Object Instantiate(string path);

    void DestroyObject(GameObject go);
}
