/*
 * Maps each ease number to a function that moves from start to end as a progress value goes from 0
 * to 1. The functions are built once, into a static table, when the type is first used.
 * CreateFunctions fills that table: most eases are a curve on 0..1 wrapped by Ease, AddPower adds
 * the power eases three at a time, and the three bounce eases share BounceOut. GetEasingFunction
 * looks a number up and falls back to linear when it has no entry. Only Custom reads the curve
 * argument; every other entry ignores it, so callers may pass null for them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The eases of the cut-scene takes. A take stores an ease as its EaseType number, and
/// GetEasingFunction gives the function that goes from start to end as value goes from 0 to 1.
/// Custom follows the take's own curve, built from its customEase by AMEventNode.GetCustomEaseCurve;
/// the other eases take no curve.
/// </summary>
public class AMTween
{
    public delegate float EasingFunction(float start, float end, float value, AnimationCurve curve);

    /// <summary>
    /// Numbered as the take data stores them. 22 is not listed and, like any other number not
    /// listed, plays as linear.
    /// </summary>
    public enum EaseType
    {
        easeInQuad = 0,
        easeOutQuad = 1,
        easeInOutQuad = 2,
        easeInCubic = 3,
        easeOutCubic = 4,
        easeInOutCubic = 5,
        easeInQuart = 6,
        easeOutQuart = 7,
        easeInOutQuart = 8,
        easeInQuint = 9,
        easeOutQuint = 10,
        easeInOutQuint = 11,
        easeInSine = 12,
        easeOutSine = 13,
        easeInOutSine = 14,
        easeInExpo = 15,
        easeOutExpo = 16,
        easeInOutExpo = 17,
        easeInCirc = 18,
        easeOutCirc = 19,
        easeInOutCirc = 20,
        linear = 21,
        easeInBounce = 23,
        easeOutBounce = 24,
        easeInOutBounce = 25,
        easeInBack = 26,
        easeOutBack = 27,
        easeInOutBack = 28,
        easeInElastic = 29,
        easeOutElastic = 30,
        easeInOutElastic = 31,
        Custom = 32,
    }

    private static readonly Dictionary<EaseType, EasingFunction> _functions = CreateFunctions();

    public static EasingFunction GetEasingFunction(EaseType easeType)
    {
        EasingFunction function;
        // TryGetValue instead of indexing keeps a number with no entry from throwing
        // KeyNotFoundException.
        return _functions.TryGetValue(easeType, out function) ? function : _functions[EaseType.linear];
    }

    private static Dictionary<EaseType, EasingFunction> CreateFunctions()
    {
        const float back = 1.70158f;
        const float backInOut = back * 1.525f;
        const float elastic = 2f * Mathf.PI / 3f;
        const float elasticInOut = 2f * Mathf.PI / 4.5f;
        var f = new Dictionary<EaseType, EasingFunction>();
        f[EaseType.linear] = Ease(t => t);
        // AddPower also fills the out and in-out entries one and two above each in ease, so the
        // enum must keep each group in that order: Quad is 0, 1, 2 and so on up to Quint at 9, 10,
        // 11.
        AddPower(f, EaseType.easeInQuad, 2);
        AddPower(f, EaseType.easeInCubic, 3);
        AddPower(f, EaseType.easeInQuart, 4);
        AddPower(f, EaseType.easeInQuint, 5);
        f[EaseType.easeInSine] = Ease(t => 1f - Mathf.Cos(t * Mathf.PI / 2f));
        f[EaseType.easeOutSine] = Ease(t => Mathf.Sin(t * Mathf.PI / 2f));
        f[EaseType.easeInOutSine] = Ease(t => (1f - Mathf.Cos(Mathf.PI * t)) / 2f);
        // The ends are pinned because the exponential alone does not reach them: at t = 0, Pow(2,
        // -10) is about 0.00098, not 0.
        f[EaseType.easeInExpo] = Ease(t => t <= 0f ? 0f : Pow(2f, 10f * t - 10f));
        f[EaseType.easeOutExpo] = Ease(t => t >= 1f ? 1f : 1f - Pow(2f, -10f * t));
        f[EaseType.easeInOutExpo] = Ease(t => t <= 0f ? 0f : t >= 1f ? 1f
            : t < 0.5f ? Pow(2f, 20f * t - 10f) / 2f : (2f - Pow(2f, -20f * t + 10f)) / 2f);
        f[EaseType.easeInCirc] = Ease(t => 1f - Mathf.Sqrt(1f - t * t));
        f[EaseType.easeOutCirc] = Ease(t => Mathf.Sqrt(1f - (t - 1f) * (t - 1f)));
        f[EaseType.easeInOutCirc] = Ease(t => t < 0.5f
            ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f
            : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f);
        f[EaseType.easeInBounce] = Ease(t => 1f - BounceOut(1f - t));
        f[EaseType.easeOutBounce] = Ease(BounceOut);
        f[EaseType.easeInOutBounce] = Ease(t => t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f);
        // The back eases overshoot. At t = 0.2, easeInBack gives 2.70158 × 0.008 − 1.70158 × 0.04
        // ≈ −0.046, a small move below start.
        f[EaseType.easeInBack] = Ease(t => (back + 1f) * t * t * t - back * t * t);
        f[EaseType.easeOutBack] = Ease(t => 1f + (back + 1f) * Pow(t - 1f, 3f) + back * (t - 1f) * (t - 1f));
        f[EaseType.easeInOutBack] = Ease(t => t < 0.5f
            ? (4f * t * t * ((backInOut + 1f) * 2f * t - backInOut)) / 2f
            : (Pow(2f * t - 2f, 2f) * ((backInOut + 1f) * (2f * t - 2f) + backInOut) + 2f) / 2f);
        f[EaseType.easeInElastic] = Ease(t => t <= 0f ? 0f : t >= 1f ? 1f
            : -Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * elastic));
        f[EaseType.easeOutElastic] = Ease(t => t <= 0f ? 0f : t >= 1f ? 1f
            : Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * elastic) + 1f);
        f[EaseType.easeInOutElastic] = Ease(t => t <= 0f ? 0f : t >= 1f ? 1f
            : t < 0.5f ? -(Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * elasticInOut)) / 2f
            : Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * elasticInOut) / 2f + 1f);
        // Scales the curve's value at value into the range from start to end; it is the only entry
        // that reads curve, so it needs one.
        f[EaseType.Custom] = (start, end, value, curve) => (end - start) * curve.Evaluate(value) + start;
        return f;
    }

    /// <summary>
    /// The in, out and in-out eases of t to the given power, the in ease being easeIn and the other
    /// two the next numbers.
    /// </summary>
    private static void AddPower(Dictionary<EaseType, EasingFunction> f, EaseType easeIn, float power)
    {
        // For power 2 at t = 0.25, the in ease gives 0.0625, the out ease 1 − 0.75² = 0.4375, and
        // the in-out ease 2 × 0.0625 = 0.125. At t = 0.5 the two in-out halves meet at 0.5.
        f[easeIn] = Ease(t => Pow(t, power));
        f[easeIn + 1] = Ease(t => 1f - Pow(1f - t, power));
        f[easeIn + 2] = Ease(t => t < 0.5f ? Pow(2f, power - 1f) * Pow(t, power) : 1f - Pow(2f - 2f * t, power) / 2f);
    }

    private static EasingFunction Ease(Func<float, float> progress)
    {
        // Maps the progress into the range: start 2, end 6 and easeOutSine at value 0.5 give 2 + 4
        // × sin(π/4) ≈ 4.83.
        return (start, end, value, curve) => start + (end - start) * progress(value);
    }

    private static float BounceOut(float t)
    {
        // Four parabolas with the same factor n, split at 1/d, 2/d and 2.5/d. Each later piece is
        // shifted to its own centre and lifted so that the pieces join.
        const float n = 7.5625f;
        const float d = 2.75f;
        if (t < 1f / d)
        {
            return n * t * t;
        }
        if (t < 2f / d)
        {
            t -= 1.5f / d;
            return n * t * t + 0.75f;
        }
        if (t < 2.5f / d)
        {
            t -= 2.25f / d;
            return n * t * t + 0.9375f;
        }
        // The last piece ends at exactly 1: at t = 1, t becomes 1 − 2.625/2.75 ≈ 0.04545, and
        // 7.5625 × 0.002066 + 0.984375 = 1.
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    private static float Pow(float x, float power)
    {
        // Computes in double and narrows the result to float.
        return (float)Math.Pow(x, power);
    }
}
