// 功能：特殊场景单位 - 角色-玩家主角
using UnityEngine;
using Framework;
using LuaInterface;

/// <summary>
/// Player unit that moves itself in FixedUpdate from a speed and direction. Each step is passed to
/// wholeScene.MovePosDiff with the unit's radius, and the result is reported to one Lua listener.
/// </summary>
public class SceneUnitMainPlayer : SceneUnit
{
    /// <summary>
    /// Starts at -1, so the unit stays still until SetSpeed gives a positive value. Zero or a
    /// negative speed also stops movement.
    /// </summary>
    protected float _moveSpeed = -1.0f;
    protected Vector3 _moveDir;
    protected Rigidbody2D _rigidbody;
    protected float _radius;
    protected LuaTable _posChangeTarget;
    protected LuaFunction _posChangeHandler;

    public void AddPosChangedListener(LuaFunction posChangeHandler, LuaTable posChangeTarget)
    {
        // Only one listener is held, so a new call replaces the previous one.
        _posChangeTarget = posChangeTarget;
        _posChangeHandler = posChangeHandler;
    }

    public void RemovePosChangedListener()
    {
        _posChangeTarget = null;
        _posChangeHandler = null;
    }

    public void SetSpeed(float speed)
    {
        _moveSpeed = speed;
    }

    public void SetMoveDir(float dx, float dy)
    {
        _moveDir.x = dx;
        _moveDir.y = dy;
        // Normalized so that speed alone sets the distance per second, e.g. (3,4) becomes
        // (0.6,0.8). A (0,0) input stays zero.
        _moveDir.Normalize();
    }

    private void Start()
    {
        // Assigned here as well because SceneUnit.LateUpdate reads _transform.
        _transform = transform;

        _rigidbody = GetComponent<Rigidbody2D>();
        if (_rigidbody == null)
        {
            _rigidbody = gameObject.AddComponent<Rigidbody2D>();
        }
        // Radius defaults to 0.1. A CircleCollider2D's radius takes priority; otherwise the larger
        // full side of a BoxCollider2D is used, e.g. size (0.4,0.6) gives 0.6.
        _radius = 0.1f;
        _rigidbody.angularVelocity = 0.0f;
        _rigidbody.gravityScale = 0.0f;
        _rigidbody.velocity = Vector2.zero;
        _rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
        _rigidbody.interpolation = RigidbodyInterpolation2D.Extrapolate;
        CircleCollider2D collider = GetComponent<CircleCollider2D>();
        if(collider != null)
        {
            _radius = GetComponent<CircleCollider2D>().radius;
        }
        else
        {
            BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
            if(boxCollider != null)
            {
                Vector2 size = boxCollider.size;
                _radius = Mathf.Max(size.x, size.y);
            }
        }
    }

    private void FixedUpdate()
    {
        // Velocity is cleared every physics step, so only MovePosition moves the body.
        _rigidbody.velocity = Vector2.zero;
        if (_moveSpeed > 0)
        {
            // Step length is speed times fixedDeltaTime. For example, speed 5 at 0.02 s moves 0.1
            // units before MovePosDiff adjusts it.
            Vector3 nextPos = _transform.position + _moveDir * Time.fixedDeltaTime * _moveSpeed;
            Vector3 newPos = wholeScene.MovePosDiff(_rigidbody.position, nextPos, _radius);
            _rigidbody.MovePosition(newPos);
            if (_posChangeHandler != null)
            {
                // The handler receives direction x and y, then position x and y, with the target
                // table first when one was given.
                Vector3 v3 = _rigidbody.position;
                if (_posChangeTarget != null)
                {
                    _posChangeHandler.Call(_posChangeTarget, _moveDir.x, _moveDir.y, v3.x, v3.y);
                }
                else
                {
                    _posChangeHandler.Call(_moveDir.x, _moveDir.y, v3.x, v3.y);
                }
            }
        }
    }
}
