using UnityEngine;

/// <summary>
/// Keeps its object on a point given relative to a target (to a bone of the target's skeleton when
/// boneName is set), placed as AMTargetPosition.GetPosition places it, every frame for duration
/// seconds (scaled time) from the start of the follow; a duration of 0 or less follows until the
/// component is disabled. SetTime brings the follow to that many seconds after its start.
/// </summary>
public class AMFollowTarget : MonoBehaviour
{
    private Transform _target;
    private string _boneName;
    private Vector3 _offset;
    private bool _followZPosition;
    private bool _followFlipX;
    private bool _offsetUseWorld;
    private bool _isFlipX;
    private float _duration;

    private float _elapsed;

    public void Follow(Transform target, string boneName, Vector3 offset, bool followZPosition, bool followFlipX, bool offsetUseWorld, bool isFlipX, float duration)
    {
        _target = target;
        _boneName = boneName;
        _offset = offset;
        _followZPosition = followZPosition;
        _followFlipX = followFlipX;
        _offsetUseWorld = offsetUseWorld;
        _isFlipX = isFlipX;
        _duration = duration;
        enabled = true;
        SetTime(0f);
    }

    public void SetTime(float time)
    {
        _elapsed = time;
        Apply();
    }

    void LateUpdate()
    {
        _elapsed += Time.deltaTime;
        Apply();
    }

    private void Apply()
    {
        if (_target == null)
        {
            return;
        }
        transform.position = AMTargetPosition.GetPosition(transform, _target, _boneName, _offset.x, _offset.y, _offset.z, _followZPosition, _followFlipX, _offsetUseWorld, _isFlipX);
        if (_duration > 0f && _elapsed >= _duration)
        {
            enabled = false;
        }
    }
}
