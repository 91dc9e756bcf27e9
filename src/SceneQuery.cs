/*
 * Turns screen touches into scene picks for a listener. A press that is not over UI raycasts from
 * the main camera into the configured layers and remembers the hit. A quick release near the press
 * point then reports either a walk target on the FindWay layer or a selected object. Presses over
 * UI, misses and find-way points without a path each report a single OnTouchNone per press,
 * guarded by _hasInvokeNone. SetListener must be called before the first touch, because every path
 * calls the listener without a null check.
 */
using UnityEngine;

//场景点击查询组件
public class SceneQuery : MonoBehaviour
{
    #region 内部数据

    /// <summary>
    /// Screen position and unscaled time of the last accepted press, used on release to tell a tap
    /// from a drag.
    /// </summary>
    private Vector2 _saveScreenPos = Vector2.zero; 
    private float _timeOnTouchDown = 0;
    private bool _isTouchDown = false;
    //FindWay层
    private int _findWayLayer = 0;
    //查询碰撞Layer
    private int _quaryLayerMask = 0;
    //查询碰撞距离
    private float _queryDistance = Mathf.Infinity;
    //点击事件回调
    private ISceneQueryListener _listener = null;
    //点击到的对象信息
    private bool _hasInvokeNone = false;
    private GameObject _hitObject = null;
    private Vector3 _hitPoint = Vector3.zero;

    #endregion

    #region 初始化
    //Awake
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        _findWayLayer = LayerMask.NameToLayer("FindWay");
        // Bit mask of the three layers the raycast may hit; SetQuaryLayerMask replaces it
        // entirely.
        _quaryLayerMask = (1 << LayerMask.NameToLayer("InteractiveObject")) |
                            (1 << _findWayLayer) | (1 << LayerMask.NameToLayer("Unit"));
    }

    //设置回调模块
    public void SetListener(ISceneQueryListener listener)
    {
        _listener = listener;
    }

    //设置FindWayLayer
    public void SetFindWayLayer(int fwLayer)
    {
        _findWayLayer = fwLayer;
    }

    //设置点击Layer的Mask
    public void SetQuaryLayerMask(int qLayerMask)
    {
        _quaryLayerMask = qLayerMask;
    }

    //设置射线查询的距离
    public void SetQuaryDistance(int dist)
    {
        _queryDistance = dist;
    }

    #endregion

    #region 主要循环

    public void Update()
    {
        if (UGUIToolHelper.IsTouchDown())
        {
            if (!UGUIToolHelper.IsOverUI())
            {
                OnTouchDown();
            }
            else 
            {
                // A press on UI reports OnTouchNone, then the flag is reset so that the next press
                // on UI reports it again.
                InvokeTouchNone();
                _hasInvokeNone = false;
            }

        }
        else if(_isTouchDown && UGUIToolHelper.IsTouchUp())
        {
            OnTouchUp();
        }
    }

    //点击处理
    private void OnTouchDown()
    {
        _isTouchDown = true;
        _hasInvokeNone = false;
        _saveScreenPos = UGUIToolHelper.GetTouchPosition();
        _timeOnTouchDown = Time.unscaledTime;
        _hitObject = null;
                
        Vector2 pos = UGUIToolHelper.GetTouchPosition();
        Ray ray = Camera.main.ScreenPointToRay(pos);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, _queryDistance, _quaryLayerMask))
        {
            _hitObject = hitInfo.collider.gameObject;
            _hitPoint = hitInfo.point;
            // A find-way hit is kept only when the listener says a path exists; otherwise it is
            // dropped and handled like a miss.
            if (hitInfo.collider.gameObject.layer == _findWayLayer)
            {
                if (_listener.HasPathTo(_hitPoint.x, _hitPoint.y)) return;
                _hitObject = null;
            }
                   
        }
        // Reached for misses, for unreachable find-way points and for hits on other layers, so
        // selecting an object also reports OnTouchNone at press time.
        InvokeTouchNone();
    }

    //抬起
    void OnTouchUp()
    {
        _isTouchDown = false;
        Vector2 pos = UGUIToolHelper.GetTouchPosition();
        // Moving at least touchDragThreshold or holding 0.2 s or longer counts as a slide; a press
        // held 0.25 s is discarded even without moving.
        bool isSlide = (Vector3.Distance(pos, _saveScreenPos) >= UGUIToolHelper.touchDragThreshold) ||
                        (Time.unscaledTime - _timeOnTouchDown) >= 0.2f;

        if (isSlide) //is on Drag
        {
            _hitObject = null;
            return;
        }

        if (UGUIToolHelper.IsOverUI())
        {
            _hitObject = null;
            InvokeTouchNone();
            return;
        }

        if (_hitObject != null)//is click
        {
            if (_hitObject.layer == _findWayLayer)
            {
                _listener.OnFindWay(_hitPoint.x, _hitPoint.y);
            }
            else
            {
                // This normally does nothing, since the press already reported OnTouchNone when
                // the object was hit.
                InvokeTouchNone();
                _listener.OnSelectObject(_hitObject);
            }
            _hitObject = null;
        }
        else
        {
            InvokeTouchNone();
        }
    }
    //执行TouchNone接口
    private void InvokeTouchNone()
    {
        if (!_hasInvokeNone)
        {
            _hasInvokeNone = true;
            _listener.OnTouchNone(UGUIToolHelper.GetTouchPosition());
        }
    }
    #endregion
}
