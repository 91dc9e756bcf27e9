using UnityEngine;
using Framework;

/// <summary>
/// Pulls the object's localPosition toward target every frame: each frame covers the share
/// 1 - e^(-strength * dt) of the distance left. Within 0.1 of the target it lands on it, disables
/// itself and calls onFinished.
/// </summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    public System.Action onFinished;

    /// <summary>
    /// Adds the component once and starts a spring toward pos. A running spring is redirected and
    /// loses its onFinished.
    /// </summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition spring = GameObjectUtil.AddComponentOnce<SpringPosition>(go);
        spring.target = pos;
        spring.strength = strength;
        spring.onFinished = null;
        spring.enabled = true;
        return spring;
    }

    private void Update()
    {
        Vector3 position = Vector3.Lerp(transform.localPosition, target,
            1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
        if ((target - position).sqrMagnitude > 0.01f)
        {
            transform.localPosition = position;
            return;
        }

        transform.localPosition = target;
        enabled = false;
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
