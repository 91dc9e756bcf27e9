/*
 * Keeps rectangular trigger areas keyed by scene id and trigger id. It calls a Lua handler with
 * (sceneId, triggerId, true) when the target transform enters one and with (sceneId, triggerId,
 * false) when it leaves. AddTrigger and RemoveTrigger only queue changes. Update applies the
 * removals, then the additions, then tests the target against the live list, so a change takes
 * effect on the next Update after the call. Nothing runs, including the queues, while no target is
 * set.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

//Scene触发器
public class SceneTriggers
{
    #region 内部数据

    private class SceneTrigger
    {
        public Rect bounds;
        public int triggerId;
        public int sceneId;
        public bool triggered;
    }

    /// <summary>
    /// _triggers is the live list tested each frame; the two queues hold pending additions and
    /// removals until Update applies them.
    /// </summary>
    private List<SceneTrigger> _triggers = null;
    private Transform _transform = null;
    private List<SceneTrigger> _resigterTriggers = null;
    private List<SceneTrigger> _unRegisterTriggers = null;
    private LuaFunction _luaHandler = null;
    private LuaTable _luaHandlerTarget = null;
    private Vector3 _prePosition = Vector3.zero;

    #endregion

    #region 初始化
    //设置回调函数
    public void AddListener(LuaFunction luaHandler, LuaTable luaHandlerTarget)
    {
        _luaHandler = luaHandler;
        _luaHandlerTarget = luaHandlerTarget;
    }

    public void RemoveListener()
    {
        _luaHandler = null;
        _luaHandlerTarget = null;
    }

    //添加监听
    public void AddTrigger(int sceneId, int triggerId, float posX, float posY, float sizeX, float sizeY)
    {
        // Queuing the old entry for removal first lets AddTrigger replace a trigger with the same
        // ids. RemoveTrigger searches only the live list, so an entry still waiting in the add
        // queue is not replaced.
        RemoveTrigger(sceneId, triggerId);
        if (_resigterTriggers == null) _resigterTriggers = new List<SceneTrigger>();//事件不会马上添加过来，会监听下一帧更新
        SceneTrigger trigger = new SceneTrigger();
        trigger.bounds.size = new Vector2(sizeX, sizeY);
        trigger.bounds.center = new Vector2(posX, posY);
        trigger.triggerId = triggerId;
        trigger.sceneId = sceneId;
        _resigterTriggers.Add(trigger);
    }

    public void RemoveTrigger(int sceneId, int triggerId)
    {
        if (_triggers != null)
        {
            if (_unRegisterTriggers == null) _unRegisterTriggers = new List<SceneTrigger>();//事件不会马上添加过来，会监听下一帧更新
            // A match needs both triggerId and sceneId to be equal; only the first match in the
            // list is queued.
            SceneTrigger sceneTrigger = _triggers.Find((SceneTrigger f) =>
            {
                if (f.triggerId == triggerId)
                {
                    return f.sceneId == sceneId;
                }
                return false;
            });
            if (sceneTrigger != null)
            {
                _unRegisterTriggers.Add(sceneTrigger);
            }
        }
    }

    //清空
    public void Clear()
    {
        // Nulling the lists also discards queued additions and removals that Update has not
        // applied yet; the Lua handler is kept.
        _triggers = null;
        _resigterTriggers = null;
        _unRegisterTriggers = null;
    }

    public void SetTarget(Transform tf)
    {
        _transform = tf;
        _prePosition = Vector3.zero;
    }

    //Update
    public void Update()
    {
        if (_transform == null) return;
        RemoveTriggers();
        AddNewTriggers();
        UpdateTriggers();
    }

    //添加新事件
    private void AddNewTriggers()
    {
        if (_resigterTriggers != null)
        {
            int count = _resigterTriggers.Count;
            if (count > 0)
            {
                // The live list is created lazily, with its capacity set to the size of the first
                // batch.
                if (_triggers == null) _triggers = new List<SceneTrigger>(count);
                for (int i = 0; i < count; i++)
                {
                    _triggers.Add(_resigterTriggers[i]);
                }
            }
            _resigterTriggers.Clear();
        }
    }

    //移除事件
    private void RemoveTriggers()
    {
        if (_unRegisterTriggers != null && _triggers != null)
        {
            int count = _unRegisterTriggers.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // A removed trigger is dropped without a leave callback, even if the target
                    // was inside it.
                    _triggers.Remove(_unRegisterTriggers[i]);
                }
            }
            _unRegisterTriggers.Clear();
        }
    }

    //更新所有的触发器
    private void UpdateTriggers()
    {
        if (_triggers != null)
        {
            Vector3 newPos = _transform.position;
            // Triggers added while the target stands still are not tested until it moves, because
            // this check runs only when x or y changes.
            if (newPos.x != _prePosition.x || newPos.y != _prePosition.y)
            {
                _prePosition = newPos;

                foreach (var trigger in _triggers)
                {
                    bool isContains = trigger.bounds.Contains(newPos);
                    if (isContains)
                    {
                        if (!trigger.triggered)
                        {
                            OnEnterTrigger(trigger);
                        }
                    }
                    else
                    {
                        if (trigger.triggered)
                        {
                            OnLeaveTrigger(trigger);
                        }
                    }
                }
            }
        }
    }

    //进入触发器
    private void OnEnterTrigger(SceneTrigger trigger)
    {
        trigger.triggered = true;
        if (_luaHandler != null)
        {
            if (_luaHandlerTarget != null)
            {
                // When a target table is set it goes first, so a Lua method receives it as self.
                _luaHandler.Call(_luaHandlerTarget, trigger.sceneId, trigger.triggerId, true);
            }
            else
            {
                _luaHandler.Call(trigger.sceneId, trigger.triggerId, true);
            }
        }
    }

    private void OnLeaveTrigger(SceneTrigger trigger)
    {
        trigger.triggered = false;
        if (_luaHandler != null)
        {
            if (_luaHandlerTarget != null)
            {
                _luaHandler.Call(_luaHandlerTarget, trigger.sceneId, trigger.triggerId, false);
            }
            else
            {
                _luaHandler.Call(trigger.sceneId, trigger.triggerId, false);
            }
        }
    }
    #endregion
}
