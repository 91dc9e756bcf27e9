using UnityEngine;

/// <summary>
/// Shakes its object about a start position (where it is when Shake is called; SetShakeStartPosition
/// moves it): shakeCount moves, one every shakeCD seconds (scaled time), each to an offset by the
/// mode. Random goes anywhere within shakeRange on each axis, Sphere anywhere within a ball of radius
/// uniformRange; without uniformCenter both keep to the positive side of each axis. Bounce goes to
/// +shakeRange and -shakeRange in turn, Dir to +shakeRange and back to the start in turn.
/// shakeFadeOut shrinks the moves evenly to nothing over the count, and shakeResetPosition puts the
/// object back on the start at the end. The component disables itself when done.
/// </summary>
public class AMCameraShake : MonoBehaviour
{
    public enum ShakeMode
    {
        Random,
        Bounce,
        Dir,
        Sphere,
    }

    private ShakeMode _shakeMode;
    private int _shakeCount;
    private float _uniformRange;
    private Vector3 _shakeRange;
    private float _shakeCD;
    private bool _uniformCenter;
    private bool _shakeFadeOut;
    private bool _shakeResetPosition;

    private Vector3 _start;
    private int _done;
    private float _elapsed;

    public void Shake(ShakeMode mode, int count, float uniformRange, Vector3 range, float cd, bool uniformCenter, bool fadeOut, bool resetPosition)
    {
        _shakeMode = mode;
        _shakeCount = count;
        _uniformRange = uniformRange;
        _shakeRange = range;
        _shakeCD = cd;
        _uniformCenter = uniformCenter;
        _shakeFadeOut = fadeOut;
        _shakeResetPosition = resetPosition;
        _start = transform.position;
        _done = 0;
        _elapsed = 0f;
        enabled = true;
    }

    public void SetShakeStartPosition(Vector3 position)
    {
        _start = position;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed < _done * _shakeCD)
        {
            return;
        }
        if (_done >= _shakeCount)
        {
            if (_shakeResetPosition)
            {
                transform.position = _start;
            }
            enabled = false;
            return;
        }
        float scale = _shakeFadeOut ? 1f - (float)_done / _shakeCount : 1f;
        transform.position = _start + Offset(_done) * scale;
        _done++;
    }

    private Vector3 Offset(int move)
    {
        Vector3 offset;
        if (_shakeMode == ShakeMode.Bounce)
        {
            return move % 2 == 0 ? _shakeRange : -_shakeRange;
        }
        if (_shakeMode == ShakeMode.Dir)
        {
            return move % 2 == 0 ? _shakeRange : Vector3.zero;
        }
        if (_shakeMode == ShakeMode.Sphere)
        {
            offset = Random.insideUnitSphere * _uniformRange;
        }
        else
        {
            offset = new Vector3(Random.Range(-_shakeRange.x, _shakeRange.x), Random.Range(-_shakeRange.y, _shakeRange.y), Random.Range(-_shakeRange.z, _shakeRange.z));
        }
        if (!_uniformCenter)
        {
            offset = new Vector3(Mathf.Abs(offset.x), Mathf.Abs(offset.y), Mathf.Abs(offset.z));
        }
        return offset;
    }
}
