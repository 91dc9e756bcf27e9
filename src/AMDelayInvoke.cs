using UnityEngine;

/// <summary>
/// Calls onToggle once, delay seconds (scaled time) after it starts, then removes itself.
/// </summary>
public class AMDelayInvoke : MonoBehaviour
{
    public float delay;
    public System.Action onToggle;

    private float _elapsed;

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed >= delay)
        {
            Destroy(this);
            if (onToggle != null)
            {
                onToggle();
            }
        }
    }
}
