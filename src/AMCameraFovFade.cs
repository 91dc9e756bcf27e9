/*
 * Tweens a camera's field of view, or its orthographic size for orthographic cameras, from fromFov
 * to toFov with an easing function. Begin reuses or adds the component and restarts it. Start,
 * OnEnable and Begin each reset elapsed time to zero. Update eases progress after the delay and
 * disables the component once elapsed time reaches duration.
 */
using UnityEngine;

public class AMCameraFovFade : MonoBehaviour {
    public AMTween.EaseType easeType = AMTween.EaseType.linear;
    public float delay = 0;
    public float duration;
    public float fromFov = 0;
    public float toFov;
    public AnimationCurve curve;

    private Camera _camera;
    private AMTween.EasingFunction _easeFunc;
    private float _elapsed = 0;

    public static void Begin(GameObject go, float duration, float delay, float fromFov, float toFov, AMTween.EaseType easeType, AnimationCurve curve)
    {
        AMCameraFovFade c = go.GetComponent<AMCameraFovFade>();
        if (c == null)
        {
            c = go.AddComponent<AMCameraFovFade>();
        }

        c.duration = duration;
        c.delay = delay;
        c.fromFov = fromFov;
        c.toFov = toFov;
        c.easeType = easeType;
        c._easeFunc = AMTween.GetEasingFunction(easeType);
        c.curve = curve;
        c.enabled = true;
        c._elapsed = 0f;
        // Apply has no effect until Start has cached the camera, so on a newly added component
        // this call changes nothing.
        c.Apply(0f);
    }

    // Use this for initialization
    void Start () {
        _camera = GetComponent<Camera>();
        _elapsed = 0;
        _easeFunc = AMTween.GetEasingFunction(easeType);
        Apply(0f);
    }

    void OnEnable()
    {
        _elapsed = 0f;
        Apply(0f);
    }

    // Update is called once per frame
    void Update () {
        _elapsed += Time.deltaTime;

        if (_elapsed <= delay)
        {
            return;
        }

        // Duration includes the delay. With delay 1 and duration 3 the ease lasts 2 seconds, and
        // at elapsed 2 the value of t is 1/2 = 0.5.
        float t = Mathf.Max(0, Mathf.Min(1, (_elapsed - delay) / Mathf.Max(duration - delay, 0.001f)));
        Apply(t);
        if (_elapsed >= duration)
        {
            enabled = false;
        }
    }

    protected virtual void Apply(float progress)
    {
        if (_camera != null)
        {
            if (_camera.orthographic)
            {
                _camera.orthographicSize = _easeFunc(fromFov, toFov, progress, curve);
            }
            else
            {
                _camera.fieldOfView = _easeFunc(fromFov, toFov, progress, curve);
            }
        }
    }
}
