/*
 * Uses the same tracking scheme as the transmit groups, but each area is a single rectangle tied
 * to a destination scene id, and the callback is a Lua function. Entering an area calls the
 * handler with true and the scene id. Leaving calls it with no data arguments. When a handler
 * target table is set, it is passed as the first argument, so a Lua method receives it as self.
 * Containment is tested only when the target's x or y has changed since the last Update.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

//Scene传送点组，角色进入此组内任意传送点区域，会自动触发传送
public class SceneTransmitPoints
{
    #region 内部数据

    private class SceneTransmitPoint
    {
        public Rect bounds;
        public int toSceneId;
        public bool triggered;
    }

    private Transform _transform = null;
    private List<SceneTransmitPoint> _transmitPoints = new List<SceneTransmitPoint>();
    private LuaFunction _luaHandler = null;
    private LuaTable _luaHandlerTarget = null;
    private Vector3 _prePosition = Vector3.zero;

    #endregion

    #region 初始化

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

    public void AddTransmitPoints(int toSceneId, float posX, float posY, float sizeX, float sizeY)
    {
        SceneTransmitPoint stp = new SceneTransmitPoint();
        // Size is set before center, so (posX, posY) becomes the middle of the area.
        stp.bounds.size = new Vector2(sizeX, sizeY);
        stp.bounds.center = new Vector2(posX, posY);
        stp.toSceneId = toSceneId;
        _transmitPoints.Add(stp);
    }
    public void Clear()
    {
        _transmitPoints.Clear();
        _luaHandler = null;
        _luaHandlerTarget = null;
    }

    public void SetTarget(Transform tf)
    {
        _transform = tf;
        // A zero previous position makes the next Update re-test every point, unless the target is
        // exactly at x 0, y 0.
        _prePosition = Vector3.zero;
    }

    //每帧显示逻辑
    public void Update()
    {
        if (_transform == null) return;
        Vector3 newPos = _transform.position;
        if (newPos.x != _prePosition.x || newPos.y != _prePosition.y)
        {
            _prePosition = newPos;

            foreach (var transmitPoint in _transmitPoints)
            {
                // Every point is checked independently, so several overlapping points can each
                // fire on the same frame.
                if (transmitPoint.bounds.Contains(newPos))
                {
                    if (!transmitPoint.triggered)
                    {
                        OnEnterTransmitPoint(transmitPoint);
                    }
                }
                else
                {
                    if (transmitPoint.triggered)
                    {
                        OnLeaveTransmitPoint(transmitPoint);
                    }
                }
            }
        }
    }

    //进入
    private void OnEnterTransmitPoint(SceneTransmitPoint transmitPoint)
    {
        transmitPoint.triggered = true;
        if (_luaHandler != null)
        {
            if (_luaHandlerTarget != null)
            {
                _luaHandler.Call(_luaHandlerTarget, true, transmitPoint.toSceneId);
            }
            else
            {
                _luaHandler.Call(true, transmitPoint.toSceneId);
            }
        }
    }

    //离开
    private void OnLeaveTransmitPoint(SceneTransmitPoint transmitPoint)
    {
        transmitPoint.triggered = false;
        if (_luaHandler != null)
        {
            if (_luaHandlerTarget != null)
            {
                // The leave call carries no flag and no scene id, only the target table when one
                // is set.
                _luaHandler.Call(_luaHandlerTarget);
            }
            else
            {
                _luaHandler.Call();
            }
        }
    }
    #endregion
}
