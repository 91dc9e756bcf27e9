/*
 * Orders the render queues of RenderQueueModifier_ForArtist children by their distance from
 * Camera.main. ScanChild collects each modifier's object, name and queue, keyed by instance ID.
 * SortQueueByDistance orders those entries and groups them by distance for display, and
 * AdjustQueueGap renumbers unlocked entries in steps of gap. UpdateRenderQueue writes the stored
 * queues to materials. These methods share the dictionaries, so ScanChild has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Framework;

/// <summary> 按到摄像机的距离给子对象上 RenderQueueModifier_ForArtist 的渲染队列排序的工具 </summary>
public class RenderQueueAutoSort : MonoBehaviour {
    public bool isGroup;
    public bool isSearched;

    /// <summary>是否处于编辑状态</summary>
    public bool isEditoring = true;
    public string state = "编辑组件状态中";
    /// <summary>
    /// Selects how getDistance measures distance: 1 is camera-space z, 2 is camera-space y, 3 is
    /// straight-line distance to the camera, 4 is world z minus camera z, and any other value is
    /// world y minus camera y.
    /// </summary>
    public int selectedIndex = 4;
    /// <summary>是否计算时忽略此对象</summary>
    public Dictionary<int, int> locks = new Dictionary<int, int>();
    /// <summary>对象渲染队列</summary>
    public Dictionary<int, int> renderQueues = new Dictionary<int, int>();
    /// <summary>对象名称字典</summary>
    public Dictionary<int, string> nameMaps = new Dictionary<int, string>();
    /// <summary>对象字典</summary>
    public Dictionary<int, GameObject> objectMaps = new Dictionary<int, GameObject>();
    /// <summary>排序后的 列表</summary>
    public Dictionary<float, ArrayList> displayList = new Dictionary<float, ArrayList>();
    /// <summary>
    /// Keyed by the ToString text of each distance, with one entry per distance group; foldList
    /// collapses every entry.
    /// </summary>
    public Dictionary<string, bool> foldouts = new Dictionary<string, bool>();
    /// <summary>搜索选中的ID</summary>
    public ArrayList selectedIDs = new ArrayList();
    /// <summary>
    /// A value of 1 breaks distance ties by ascending stored queue; any other value breaks them by
    /// descending queue.
    /// </summary>
    public int queueOrder = 1;
    /// <summary>
    /// A value of 1 climbs from startQueue over the reversed order, and 2 descends from startQueue.
    /// Any other value climbs starting two gaps above startQueue.
    /// </summary>
    public int autoGapOder = 1;
    public int startQueue;
    public int gap;
    public float width = 678;
    public float ratio = 1.72f;

    /// <summary>扫描子进行目标追加 </summary>
    public void ScanChild()
    {
        isGroup = false;
        renderQueues.Clear();
        locks.Clear();
        displayList.Clear();
        nameMaps.Clear();
        objectMaps.Clear();
        isSearched = false;
        selectedIDs.Clear();

        // Inactive children are skipped. Two modifiers on one object share an instance ID and make
        // Add throw.
        RenderQueueModifier_ForArtist[] modifiers = this.GetComponentsInChildren<RenderQueueModifier_ForArtist>();
        foreach (RenderQueueModifier_ForArtist modifier in modifiers)
        {
            int id = modifier.gameObject.GetInstanceID();
            nameMaps.Add(id, modifier.gameObject.name);
            objectMaps.Add(id, modifier.gameObject);
            renderQueues.Add(id, modifier.renderQueue);
            // A lock of 0 marks an entry as unlocked, and AdjustQueueGap renumbers only those
            // entries.
            locks.Add(id, 0);
        }
    }

    public float getDistance(Vector3 origin, int selectedIndex)
    {
        float result;
        if (selectedIndex == 1)
        {
            // worldToCameraMatrix has the camera looking along negative z, so in mode 1 farther
            // objects get smaller values.
            result = Camera.main.worldToCameraMatrix.MultiplyPoint(origin).z;
        }
        else if (selectedIndex == 2)
        {
            result = Camera.main.worldToCameraMatrix.MultiplyPoint(origin).y;
        }
        else if (selectedIndex == 3)
        {
            result = Vector3.Distance(origin, Camera.main.transform.position);
        }
        else if (selectedIndex == 4)
        {
            // Modes 4 and 5 give signed offsets along one world axis: object z 10 with camera z -5
            // gives 15.
            result = origin.z + Camera.main.transform.position.z * -1f;
        }
        else
        {
            result = origin.y + Camera.main.transform.position.y * -1f;
        }
        return result;
    }

    public void foldList()
    {
        // The keys are first copied into tempDic, so foldouts is never written while its own Keys
        // are being enumerated.
        Dictionary<string, bool> tempDic = new Dictionary<string, bool>();
        foreach (var item in foldouts.Keys)
        {
            tempDic[item] = false;
        }

        foreach (var item in tempDic.Keys)
        {
            foldouts[item] = tempDic[item];
        }
    }

    public Transform findChild(Transform parent, string name)
    {
        // The search covers parent itself and its active descendants, and returns the first match
        // in hierarchy order or null.
        Transform[] trans = parent.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            if (tran.name == name)
            {
                return tran;
            }
        }
        return null;
    }

    public Transform findChild(Transform parent, int id)
    {
        Transform[] trans = parent.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            if (tran.gameObject.GetInstanceID() == id)
            {
                return tran;
            }
        }
        return null;
    }

    public void SortQueueByDistance()
    {
        isGroup = true;
        isSearched = false;
        selectedIDs.Clear();
        List<KeyValuePair<KeyValuePair<int, int>, float>> tempList = new List<KeyValuePair<KeyValuePair<int, int>, float>>();
        foreach (int id in renderQueues.Keys)
        {
            float distance = this.getDistance(findChild(base.transform, id).transform.position, selectedIndex);
            KeyValuePair<int, int> key = new KeyValuePair<int, int>(id, renderQueues[id]);
            KeyValuePair<KeyValuePair<int, int>, float> item = new KeyValuePair<KeyValuePair<int, int>, float>(key, distance);
            tempList.Add(item);
        }
        // Entries sort by ascending distance, and queueOrder breaks ties by queue. Distances 5, 2,
        // 2 with queues 3000, 3010, 3005 and queueOrder 1 give 2/3005, 2/3010, 5/3000.
        tempList.Sort(delegate (KeyValuePair<KeyValuePair<int, int>, float> distance1, KeyValuePair<KeyValuePair<int, int>, float> distance2)
        {
            if (distance1.Value.CompareTo(distance2.Value) == 0)
            {
                if (queueOrder == 1)
                {
                    return distance1.Key.Value.CompareTo(distance2.Key.Value);
                }
                return -distance1.Key.Value.CompareTo(distance2.Key.Value);
            }
            else
            {
                return distance1.Value.CompareTo(distance2.Value);
            }
        });
        // Modes 1 and 2 are reversed so that they end in descending value order.
        if (selectedIndex == 1 || selectedIndex == 2)
        {
            tempList.Reverse();
        }
        // renderQueues is refilled in the sorted order, and AdjustQueueGap walks it in the order
        // the dictionary enumerates it.
        renderQueues.Clear();
        displayList.Clear();
        foreach (KeyValuePair<KeyValuePair<int, int>, float> pair2 in tempList)
        {
            if (displayList.ContainsKey(pair2.Value))
            {
                displayList[pair2.Value].Add(new KeyValuePair<int, int>(pair2.Key.Key, pair2.Key.Value));
            }
            else
            {
                ArrayList list2 = new ArrayList();
                list2.Add(new KeyValuePair<int, int>(pair2.Key.Key, pair2.Key.Value));
                displayList.Add(pair2.Value, list2);
            }
            // Entries at an equal distance share one display list and one foldout key, which is
            // opened here.
            foldouts[pair2.Value.ToString()] = true;
            renderQueues.Add(pair2.Key.Key, pair2.Key.Value);
        }
        tempList.Clear();
    }
    public void AdjustQueueGap()
    {
        // The first sort puts entries in distance order before queues are assigned. The final sort
        // regroups the display using the new queues as tie-breakers.
        SortQueueByDistance();
        int queue = startQueue;
        if (autoGapOder == 1)
        {
            queue -= gap;
        }
        else
        {
            queue += gap;
        }
        List<int> ids = new List<int>();
        foreach (KeyValuePair<int, int> pair in renderQueues)
        {
            // Locked IDs keep their queue and do not take up a step.
            if (locks[pair.Key] == 0)
            {
                ids.Add(pair.Key);
            }
        }
        if (ids.Count == 0)
        {
            return;
        }
        if (autoGapOder == 1)
        {
            ids.Reverse();
        }
        // The queue steps only when the distance changes, so objects at equal distance share a
        // value. With startQueue 3000, gap 10, order 2 and distances 1, 1, 4, the queues are 3000,
        // 3000 and 2990.
        float tempDistance = -1f;
        foreach (int id in ids)
        {
            float distance = getDistance(findChild(base.transform, id).transform.position, selectedIndex);
            if (tempDistance != distance)
            {
                if (autoGapOder == 2)
                {
                    queue -= gap;
                }
                else
                {
                    queue += gap;
                }
            }
            renderQueues[id] = queue;
            tempDistance = distance;
        }
        SortQueueByDistance();
    }

    public void UpdateRenderQueue()
    {
        // Only renderers on the same object as a scanned modifier are matched by ID, and each
        // .material access creates a per-renderer instance.
        UnityEngine.Renderer[] renderers = base.GetComponentsInChildren<UnityEngine.Renderer>();
        if (renderers != null)
        {
            foreach (var r in renderers)
            {
                if (!renderQueues.ContainsKey(r.gameObject.GetInstanceID()))
                {
                    continue;
                }
                r.material.renderQueue = renderQueues[r.gameObject.GetInstanceID()];
            }
        }
    }

    public void SavePrefab()
    {
        RenderQueueModifier_ForArtist[] modifiers = this.GetComponentsInChildren<RenderQueueModifier_ForArtist>();
        foreach (RenderQueueModifier_ForArtist modifier in modifiers)
        {
            modifier.SavePrefab();
        }
    }

    public void CancelSavePrefab()
    {
        RenderQueueModifier_ForArtist[] modifiers = this.GetComponentsInChildren<RenderQueueModifier_ForArtist>();
        foreach (RenderQueueModifier_ForArtist modifier in modifiers)
        {
            modifier.CancelSave();
        }
    }
}
