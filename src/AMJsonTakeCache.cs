/*
 * Keeps one shared dictionary of parsed JSONTake objects keyed by path, so each take text is
 * parsed once and then reused. GetJSONTake checks the dictionary first and, only when it is given
 * a resource provider, loads a TextAsset, parses it through AMPlayer.Serializer and stores the
 * result. AddTakeResources fills the same dictionary from the ResourceCache singleton instead.
 * GetTakeResources passes a null provider, so it only reads the dictionary: a take has to be added
 * by one of the other two methods first, or both out lists come back null. Clear drops the whole
 * dictionary, and the next insert creates a new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Framework;

/// <summary>
/// 动画take缓存。
/// 动画take文件会反复读取，这里做一个缓存
/// </summary>
public class AMJsonTakeCache
{
    /// <summary>
    /// 缓存池
    /// </summary>
    private static Dictionary<string, JSONTake> _cache;

    /// <summary>
    /// 获取动面take
    /// </summary>
    /// <param name="path">take路径</param>
    /// <param name="resPrivider">res提供者</param>
    /// <returns>take</returns>
    public static JSONTake GetJSONTake(string path, IAMResourcesPrivider resPrivider)
    {
        // A miss leaves take null, because TryGetValue writes the default value when the key is
        // absent.
        JSONTake take = null;
        if (_cache != null)
        {
            _cache.TryGetValue(path, out take);
        }

        // With a null provider this method is a pure cache lookup and never loads anything.
        if (take == null && resPrivider != null)
        {
            // A resource that is not a TextAsset casts to null, so nothing is parsed or cached and
            // null is returned.
            TextAsset asset = resPrivider.LoadRes(path) as TextAsset;

            if (asset != null)
            {
                take = AMPlayer.Serializer.GetJsonTake(asset.text);

                // The dictionary is created on first insert, so a null _cache simply means nothing
                // is cached yet.
                if (_cache == null)
                {
                    _cache = new Dictionary<string, JSONTake>();
                }

                _cache.Add(path, take);
            }
        }
        // Null when the path is not cached and the provider is null or the load yields no
        // TextAsset.
        return take;
    }

    /// <summary>
    /// 添加资源
    /// </summary>
    /// <param name="takeName">take名称</param>
    public static void AddTakeResources(string takeName)
    {
        JSONTake take = null;
        if (_cache != null)
        {
            _cache.TryGetValue(takeName, out take);
        }

        if (take == null)
        {
            // A null resource, or a main asset that is not a TextAsset, leaves the cache
            // unchanged.
            Resource res = Singleton<ResourceCache>.Instance.GetResourceNoLoadIfNotExists(takeName);
            if (res != null)
            {
                TextAsset asset = res.GetMainAsset() as TextAsset;
                if (asset != null)
                {
                    take = AMPlayer.Serializer.GetJsonTake(asset.text);

                    if (_cache == null)
                    {
                        _cache = new Dictionary<string, JSONTake>();
                    }

                    _cache.Add(takeName, take);
                }
            }
        }
    }

    /// <summary>
    /// 获取动画特效take中用到的prefab和音频
    /// </summary>
    /// <param name="takeName">take名称</param>
    /// <param name="prefabs">prefabs用到的预制体</param>
    /// <param name="sounds">sounds用到的音效</param>
    public static void GetTakeResources(string takeName, out List<string> prefabs, out List<string> sounds)
    {
        // A null provider limits this to the cache, so a take that was never added yields null
        // lists.
        JSONTake take = GetJSONTake(takeName, null);
        // Each list is created only when its first name is found, so callers must accept null for
        // a take with no prefabs or sounds.
        prefabs = null;
        sounds = null;
        if (take != null)
        {
            if (take.modelNames != null && take.modelNames.Length > 0)
            {
                // prefabs is always null at this point, so the model names are copied as they are,
                // duplicates included.
                if (prefabs == null)
                {
                    prefabs = new List<string>(take.modelNames);
                }
                else
                {
                    prefabs.AddRange(take.modelNames);
                }
            }

            if (take.actions != null)
            {
                for (int j = 0; j < take.actions.Length; j++)
                {
                    JSONAction a = take.actions[j];
                    // An invokemethod action with exactly two strings names its event in
                    // strings[1], and the resource name is read from eventParams[0].val_string.
                    if (a.method == "invokemethod" && a.strings != null && a.strings.Length == 2)
                    {
                        if (a.strings[1] == AMEventNode.PLAYEFFECT)
                        {
                            if (!string.IsNullOrEmpty(a.eventParams[0].val_string))
                            {
                                if (prefabs == null)
                                {
                                    prefabs = new List<string>();
                                }
                                // The Contains check keeps each name once in the list.
                                if (!prefabs.Contains(a.eventParams[0].val_string))
                                {
                                    prefabs.Add(a.eventParams[0].val_string);
                                }
                            }
                        }
                        else if (a.strings[1] == AMEventNode.PLAYSOUND)
                        {
                            if (sounds == null)
                            {
                                sounds = new List<string>();
                            }
                            if (!sounds.Contains(a.eventParams[0].val_string))
                            {
                                sounds.Add(a.eventParams[0].val_string);
                            }
                        }
                    }
                    else if (a.method == "hurt")
                    {
                        // A hurt action carries a prefab name in strings[1] and a sound name in
                        // strings[3].
                        if (!string.IsNullOrEmpty(a.strings[1]))
                        {
                            if (prefabs == null)
                            {
                                prefabs = new List<string>();
                            }
                            if (!prefabs.Contains(a.strings[1]))
                            {
                                prefabs.Add(a.strings[1]);
                            }
                        }

                        if (!string.IsNullOrEmpty(a.strings[3]))
                        {
                            if (sounds == null)
                            {
                                sounds = new List<string>();
                            }
                            if (!sounds.Contains(a.strings[3]))
                            {
                                sounds.Add(a.strings[3]);
                            }
                        }
                    }
                    else if (a.method == "bullet")
                    {
                        // A bullet action carries prefab names in strings[3] and strings[4] and
                        // sound names in strings[5] and strings[7]; strings[6] is not read.
                        if (!string.IsNullOrEmpty(a.strings[3]))
                        {
                            if (prefabs == null)
                            {
                                prefabs = new List<string>();
                            }
                            if (!prefabs.Contains(a.strings[3]))
                            {
                                prefabs.Add(a.strings[3]);
                            }
                        }

                        if (!string.IsNullOrEmpty(a.strings[4]))
                        {
                            if (prefabs == null)
                            {
                                prefabs = new List<string>();
                            }
                            if (!prefabs.Contains(a.strings[4]))
                            {
                                prefabs.Add(a.strings[4]);
                            }
                        }

                        if (!string.IsNullOrEmpty(a.strings[5]))
                        {
                            if (sounds == null)
                            {
                                sounds = new List<string>();
                            }
                            if (!sounds.Contains(a.strings[5]))
                            {
                                sounds.Add(a.strings[5]);
                            }
                        }

                        if (!string.IsNullOrEmpty(a.strings[7]))
                        {
                            if (sounds == null)
                            {
                                sounds = new List<string>();
                            }
                            if (!sounds.Contains(a.strings[7]))
                            {
                                sounds.Add(a.strings[7]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 判断资源是否存在
    /// </summary>
    /// <param name="path">路径</param>
    /// <returns>是否已经载入</returns>
    public static bool IsLoaded(string path)
    {
        // True means a parsed take is stored under this path.
        return _cache != null && _cache.ContainsKey(path);
    }

    /// <summary>
    /// 清空缓存
    /// </summary>
    public static void Clear()
    {
        // The dictionary is dropped rather than emptied; takes that callers already hold stay
        // usable.
        _cache = null;
    }
}
