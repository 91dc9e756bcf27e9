using UnityEngine;

/// <summary>
/// One transform track of an AM object: from its delay it moves the object's position, rotation
/// (Euler angles) or scale along the action's path, over the action's time with its ease, and ends
/// on the last point. The path is followed by length, so equal distances take equal eased time. A
/// position goes through AMObject.SetPosition with the track's target (the first of targets) and
/// target name (the action's first string), which decide the space it is in; a rotation or scale
/// is set on the object as it is.
/// </summary>
public class AMTransformNode
{
    public const int POS = 0;
    public const int ROT = 1;
    public const int SCALE = 2;

    public AMObject obj;
    public float delay;
    public bool isFinish;

    private int _type;
    private float _time;
    private Vector3[] _path;
    private float[] _lengths;
    private AMTween.EasingFunction _ease;
    private AnimationCurve _curve;
    private Transform _target;
    private string _targetName;

    public void FromJsonAction(AMObject obj, int type, JSONAction action, Transform[] targets)
    {
        this.obj = obj;
        _type = type;
        delay = action.delay;
        _time = action.time;
        _path = new Vector3[action.path.Length];
        // _lengths[i] is the length of the path up to point i.
        _lengths = new float[_path.Length];
        for (int i = 0; i < _path.Length; i++)
        {
            _path[i] = action.path[i].toVector3();
            _lengths[i] = i == 0 ? 0f : _lengths[i - 1] + Vector3.Distance(_path[i - 1], _path[i]);
        }
        AMTween.EaseType easeType = (AMTween.EaseType)action.easeType;
        _ease = AMTween.GetEasingFunction(easeType);
        if (easeType == AMTween.EaseType.Custom)
        {
            _curve = AMEventNode.GetCustomEaseCurve(action.customEase);
        }
        _target = targets != null && targets.Length > 0 ? targets[0] : null;
        _targetName = action.strings.Length > 0 ? action.strings[0] : null;
    }

    public void Update(float currTime)
    {
        float t = _time > 0f ? Mathf.Clamp01((currTime - delay) / _time) : 1f;
        Vector3 value = PointAt(_ease(0f, 1f, t, _curve));
        if (_type == POS)
        {
            obj.SetPosition(_target, _targetName, value);
        }
        else
        {
            obj.value[_type] = value;
            obj.dirty[_type] = true;
        }
        isFinish = t >= 1f;
    }

    /// <summary>
    /// The point at this share of the path's length; shares past 0 and 1 (an ease that overshoots)
    /// go on along the first or last segment.
    /// </summary>
    private Vector3 PointAt(float share)
    {
        int last = _path.Length - 1;
        if (last <= 0)
        {
            return last == 0 ? _path[0] : obj.value[_type];
        }
        float length = share * _lengths[last];
        int i = 1;
        while (i < last && _lengths[i] < length)
        {
            i++;
        }
        float segment = _lengths[i] - _lengths[i - 1];
        float s = segment > 0f ? (length - _lengths[i - 1]) / segment : 1f;
        return Vector3.LerpUnclamped(_path[i - 1], _path[i], s);
    }
}
