/*
 * Watches a target transform and reports through an ITransmitGroupListener when it enters or
 * leaves a transmit group made of two rectangles in the x-y plane. Entering either rectangle calls
 * OnTransmitTo(true, id, ...) with the entered rectangle's center first and the other center
 * second. Leaving both calls OnTransmitTo(false, id, 0, 0, 0, 0). The triggered flag makes each
 * group fire once per entry rather than every frame. The checks run only when the target's x or y
 * has changed since the last check.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

//Scene传送区域组，角色进入此区域，会自动触发传送
public class SceneTransmitGroups
{
    #region 内部数据

    /// <summary>
    /// bounds and bounds1 are the two linked areas, and triggered records whether the target is
    /// currently inside either of them.
    /// </summary>
    private class SceneTransmitGroup
    {
        public int id;
        public Rect bounds;
        public Rect bounds1;
        public bool triggered;
    }

    private Transform _transform = null;
    private List<SceneTransmitGroup> _transmitGroups = new List<SceneTransmitGroup>();
    private ITransmitGroupListener _listener = null;
    private Vector3 _prePosition = Vector3.zero;

    #endregion

    #region 初始化

    public void AddListener(ITransmitGroupListener listener)
    {
        _listener = listener;
    }

    public void RemoveListener()
    {
        _listener = null;
    }

    public void AddTransmitGroups(int id, float posX, float posY, float posX1, float posY1, float sizeX, float sizeY, float sizeX1, float sizeY1)
    {
        SceneTransmitGroup stg = new SceneTransmitGroup();
        stg.id = id;
        // Size is set before center so that the rectangle ends up centered on the point: size (4,
        // 2) followed by center (10, 5) gives xMin 8 and yMin 4.
        stg.bounds.size = new Vector2(sizeX, sizeY);
        stg.bounds.center = new Vector2(posX, posY);
        stg.bounds1.size = new Vector2(sizeX1, sizeY1);
        stg.bounds1.center = new Vector2(posX1, posY1);
        _transmitGroups.Add(stg);
    }
    public void Clear()
    {
        _transmitGroups.Clear();
        _listener = null;
    }

    public void SetTarget(Transform tf)
    {
        _transform = tf;
        // Resetting to zero forces a check on the next Update, unless the new target sits exactly
        // at x 0, y 0.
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

            foreach (var transmitGroup in _transmitGroups)
            {
                // Rect.Contains with a Vector3 tests only x and y; z is ignored.
                bool first = transmitGroup.bounds.Contains(newPos);
                bool second = transmitGroup.bounds1.Contains(newPos);
                if (first || second)
                {
                    if (!transmitGroup.triggered)
                    {
                        OnEnterTransmitGroup(transmitGroup, first);
                    }
                }
                else
                {
                    if (transmitGroup.triggered)
                    {
                        OnLeaveTransmitGroup(transmitGroup);
                    }
                }
            }
        }
    }

    //进入
    private void OnEnterTransmitGroup(SceneTransmitGroup transmitGroup, bool first)
    {
        transmitGroup.triggered = true;
        if (_listener != null)
        {
            if (first)
            {
                Vector2 ppos = transmitGroup.bounds.center;
                Vector2 ppos1 = transmitGroup.bounds1.center;
                _listener.OnTransmitTo(true, transmitGroup.id, ppos.x, ppos.y, ppos1.x, ppos1.y);
            }
            else
            {
                Vector2 ppos = transmitGroup.bounds1.center;
                Vector2 ppos1 = transmitGroup.bounds.center;
                _listener.OnTransmitTo(true, transmitGroup.id, ppos.x, ppos.y, ppos1.x, ppos1.y);
            }
        }
    }

    //离开
    private void OnLeaveTransmitGroup(SceneTransmitGroup transmitGroup)
    {
        transmitGroup.triggered = false;
        if (_listener != null)
        {
            _listener.OnTransmitTo(false, transmitGroup.id, 0, 0, 0, 0);
        }
    }
    #endregion
}
