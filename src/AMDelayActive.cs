using UnityEngine;

/// <summary>
/// Delayed activation for cut-scene effects: while enabled on an active object, it keeps what it
/// holds hidden and activates it delayTime seconds (scaled time) after it was enabled. What it holds
/// is the objects in targets (its direct children when targets is empty) and the particle systems on
/// its own object, which are stopped meanwhile and played then. Having fired it disables itself, so
/// an enabled one is still counting; enabling it again arms it again.
/// </summary>
public class AMDelayActive : MonoBehaviour
{
    public float delayTime;
    public GameObject[] targets;

    private float _elapsed;

    void OnEnable()
    {
        _elapsed = 0f;
        if (delayTime <= 0f)
        {
            Fire();
        }
        else
        {
            Hide();
        }
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed >= delayTime)
        {
            Fire();
        }
    }

    /// <summary>
    /// Brings the delay to the state it has currTime seconds after it was enabled: fired when
    /// currTime has reached delayTime, still hiding otherwise.
    /// </summary>
    public void SkipToCurrTime(float currTime)
    {
        _elapsed = currTime;
        if (_elapsed >= delayTime)
        {
            Fire();
        }
        else
        {
            Hide();
        }
    }

    private GameObject[] Held()
    {
        if (targets != null && targets.Length > 0)
        {
            return targets;
        }
        GameObject[] children = new GameObject[transform.childCount];
        for (int i = 0; i < children.Length; i++)
        {
            children[i] = transform.GetChild(i).gameObject;
        }
        return children;
    }

    private void Hide()
    {
        foreach (GameObject go in Held())
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }
        foreach (ParticleSystem ps in GetComponents<ParticleSystem>())
        {
            ps.Stop(false);
        }
    }

    private void Fire()
    {
        foreach (GameObject go in Held())
        {
            if (go != null)
            {
                go.SetActive(true);
            }
        }
        foreach (ParticleSystem ps in GetComponents<ParticleSystem>())
        {
            ps.Play(false);
        }
        enabled = false;
    }
}
