using UnityEngine;

/// <summary>
/// Base of the UI tweens: runs for duration seconds of unscaled time (so it also runs while the game
/// is paused), hands the subclass the elapsed share from 0 to 1 each frame, and disables itself at 1.
/// </summary>
public abstract class UITweenBase : MonoBehaviour
{
    public float duration;
    private float elapsed;

    /// <summary>
    /// Starts again from the beginning.
    /// </summary>
    protected void Play(float duration)
    {
        this.duration = duration;
        elapsed = 0f;
        enabled = true;
    }

    protected abstract void OnTween(float factor);

    private void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        float factor = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        OnTween(factor);
        if (factor >= 1f)
        {
            enabled = false;
        }
    }
}
