/*
 * Holds the transform and event nodes built from a take's actions and drives them by time. AddNode
 * and AddEventNode build each node from a JSONAction. Update then advances every unfinished
 * transform node whose delay has passed and triggers every due, unfinished event node. SkipTo does
 * the same for a jump in time, but it also applies each advanced object's transform at once and
 * lets finished events catch up to the target time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Timeline;

/// <summary>
/// 动画节点列表
/// </summary>
public class AMNodeList
{
    /// <summary>
    /// 变换节点
    /// </summary>
    private ArrayList _transNodeList = new ArrayList();

    /// <summary>
    /// 事件节点
    /// </summary>
    private ArrayList _evtNodeList = new ArrayList();

    /// <summary>
    /// 名称
    /// </summary>
    public string name = string.Empty;

    /// <summary>
    /// 状态控制器
    /// </summary>
    public AMAnimatorController controller;

    /// <summary>
    /// 清楚数据
    /// </summary>
    public void Clear()
    {
        _transNodeList.Clear();
        _evtNodeList.Clear();
    }

    /// <summary>
    /// 添加节点
    /// </summary>
    /// <param name="obj">动画对象</param>
    /// <param name="type">类型</param>
    /// <param name="action">动画action</param>
    /// <param name="targets">目标位置点</param>
    public void AddNode(AMObject obj, int type, JSONAction action, Transform[] targets)
    {
        AMTransformNode node = new AMTransformNode();
        node.FromJsonAction(obj, type, action, targets);
        // Set after FromJsonAction; SkipTo reads node.obj to apply the values at once.
        node.obj = obj;
        _transNodeList.Add(node);
    }

    /// <summary>
    /// 添加事件节点
    /// </summary>
    /// <param name="obj">动画对象</param>
    /// <param name="action">动画action</param>
    public void AddEventNode(AMObject obj, JSONAction action)
    {
        AMEventNode node = new AMEventNode();
        node.FromJsonAction(obj, action);
        _evtNodeList.Add(node);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="currTime">当前时间</param>
    public void Update(float currTime)
    {
        foreach (AMTransformNode node in _transNodeList)
        {
            // A node starts only once currTime reaches its delay, and it is skipped after it
            // finishes.
            if (currTime >= node.delay && node.isFinish == false)
            {
                node.Update(currTime);
            }
        }

        foreach (AMEventNode node in _evtNodeList)
        {
            if (node.isFinish == false && currTime >= node.delay)
            {
                // Fires on each call while the node is due and not yet finished.
                node.OnTriger();
            }
        }
    }

    /// <summary>
    /// 跳转到指定时间
    /// </summary>
    /// <param name="currTime">当前时间</param>
    public void SkipTo(float currTime)
    {
        foreach (AMTransformNode node in _transNodeList)
        {
            if (currTime >= node.delay && node.isFinish == false)
            {
                node.Update(currTime);
                // Writes the dirty values to the GameObject right away during a skip, instead of
                // leaving them for a later apply.
                node.obj.Update();
            }
        }

        foreach (AMEventNode node in _evtNodeList)
        {
            if (node.isFinish == false && currTime >= node.delay)
            {
                node.OnTriger();
            }

            // Checked after OnTriger, so an event fired in this same call also catches up to
            // currTime.
            if (node.isFinish)
            {
                node.SkipTo(currTime);
            }
        }
    }
}
