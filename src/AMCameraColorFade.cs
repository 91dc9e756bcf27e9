/*
 * Draws a timed color fade over a camera by tinting a Graphic under a Canvas found beneath this
 * GameObject. StartFade adds the component and copies the parameters onto it. Start resolves the
 * easing functions, binds the canvas to the given camera and sums the cycle length. Each frame,
 * Update advances elapsed time and calls the static Simulate, which picks the phase (delay, fade
 * in, hold, fade out, done) and writes the color. At the end of each cycle loopCount is
 * decremented, and the component destroys itself once it drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AMCameraColorFade : MonoBehaviour
{
    public AMTween.EaseType easeType = AMTween.EaseType.linear;
    public AMTween.EaseType easeTypeFadeOut = AMTween.EaseType.linear;

    /// <summary>
    /// Static scratch color shared by every instance. Fade-in writes all four channels, but the
    /// final phase sets only alpha, so its RGB is whatever the last writing call left.
    /// </summary>
    private static Color _currColor;

    public int sortingLayer = 0;
    public float delay;
    public float fadeInTime;
    public float holdTime;
    public float fadeOutTime;
    public Color fromColor;
    public Color toColor;
    /// <summary>
    /// Counts extra cycles after the first: 0 plays once and 2 plays three times, because Update
    /// destroys the component only when the decrement goes below zero.
    /// </summary>
    public int loopCount = 0;
    public AnimationCurve curve;

    private AMTween.EasingFunction _easeFunc;
    private AMTween.EasingFunction _easeFuncFadeOut;
    private Camera _fadeCamera;
    private Canvas _canvas;
    private Graphic _image;

    private float _elapsed = 0;
    private float _duration = 0;

    public static void StartFade(GameObject go, int sortingLayer, float delay, float fadeInTime, float holdTime, float fadeOutTime, AMTween.EaseType easeType, AnimationCurve curve, AMTween.EaseType easeTypeFadeOut, Color fromColor, Color toColor, int loopCount, Camera cam)
    {
        // Start runs only before the first Update, so the fields assigned below are in place when
        // Start reads them.
        AMCameraColorFade c = go.AddComponent<AMCameraColorFade>();

        c.sortingLayer = sortingLayer;
        c.delay = delay;
        c.fadeInTime = fadeInTime;
        c.holdTime = holdTime;
        c.fadeOutTime = fadeOutTime;
        c.easeType = easeType;
        c.curve = curve;
        c.easeTypeFadeOut = easeTypeFadeOut;
        c.fromColor = fromColor;
        c.toColor = toColor;
        c._fadeCamera = cam;
        c.loopCount = loopCount;
    }

    public static void StopFade(GameObject go)
    {
        AMCameraColorFade c = go.GetComponent<AMCameraColorFade>();
        if (c != null)
        {
            Destroy(c);
        }
    }

    private void Awake()
    {
        // The search includes inactive children (true), and Start assumes both a Canvas and a
        // Graphic were found.
        _canvas = gameObject.GetComponentInChildren<Canvas>(true);
        _image = gameObject.GetComponentInChildren<Graphic>(true);
    }

    // Use this for initialization
    void Start()
    {
        _easeFunc = AMTween.GetEasingFunction(easeType);
        _easeFuncFadeOut = AMTween.GetEasingFunction(easeTypeFadeOut);
        _canvas.worldCamera = _fadeCamera;
        _canvas.sortingOrder = sortingLayer;
        _canvas.enabled = true;
        // For example, delay 0.5 + fadeIn 1 + hold 2 + fadeOut 1 gives a 4.5 second cycle.
        _duration = delay + fadeInTime + holdTime + fadeOutTime;

        // Applies the state for elapsed zero at once, before the first Update runs.
        Simulate();
    }

    // Update is called once per frame
    void Update()
    {
        _elapsed += Time.deltaTime;

        Simulate();

        if (_elapsed >= _duration)
        {
            loopCount--;

            if (loopCount < 0)
            {
                Destroy(this);
            }
            else
            {
                // Subtracting keeps the overshoot: elapsed 4.6 with duration 4.5 restarts the next
                // cycle at 0.1.
                _elapsed -= _duration;
            }
        }
    }

    private void Simulate()
    {
        Simulate(_elapsed, delay, fadeInTime, holdTime, fadeOutTime, curve, _easeFunc, _easeFuncFadeOut, _image, ref fromColor, ref toColor);
    }

    public static void Simulate(float elapsed, float delay, float fadeInTime, float holdTime, float fadeOutTime, AnimationCurve curve, AMTween.EasingFunction easeFunc, AMTween.EasingFunction easeFuncFadeOut, Graphic image, ref Color fromColor, ref Color toColor)
    {
        if (elapsed < delay)
        {
            image.color = fromColor;
        }
        else
        {
            float e = elapsed - delay;

            if (e <= fadeInTime)
            {
                // The divisor is floored at 0.001 so a zero fade-in time does not divide by zero,
                // and t is clamped to 0..1.
                float t = Mathf.Max(0, Mathf.Min(1, e / Mathf.Max(fadeInTime, 0.001f)));
                _currColor.r = easeFunc(fromColor.r, toColor.r, t, curve);
                _currColor.g = easeFunc(fromColor.g, toColor.g, t, curve);
                _currColor.b = easeFunc(fromColor.b, toColor.b, t, curve);
                _currColor.a = easeFunc(fromColor.a, toColor.a, t, curve);

                image.color = _currColor;
            }
            else if (e <= fadeInTime + holdTime)
            {
                image.color = toColor;
            }
            else if (e <= fadeInTime + holdTime + fadeOutTime)
            {
                // Fade-out eases only alpha from toColor's alpha down to 0, keeping toColor's RGB.
                // No curve is passed to this easing call.
                float t = Mathf.Max(0, Mathf.Min(1, (e - fadeInTime - holdTime) / Mathf.Max(fadeOutTime, 0.001f)));
                _currColor.r = toColor.r;
                _currColor.g = toColor.g;
                _currColor.b = toColor.b;
                _currColor.a = easeFuncFadeOut(toColor.a, 0, t, null);

                image.color = _currColor;
            }
            else
            {
                // Only alpha is written here.
                _currColor.a = 0;
                image.color = _currColor;
            }
        }
    }

}
