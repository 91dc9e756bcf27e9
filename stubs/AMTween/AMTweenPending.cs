// PENDING: a placeholder for the cut-scene plug-in's AMTween until its stand-in is merged; only the
// easing function type that DelegateFactory registers, shaped as its callers use it.
using UnityEngine;

public class AMTween
{
    public delegate float EasingFunction(float start, float end, float value, AnimationCurve curve);
}
