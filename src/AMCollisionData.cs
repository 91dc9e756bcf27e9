using UnityEngine;

/// <summary>
/// What a hurt or bullet event hands to the event handler: who hits whom, the effects and sounds,
/// the damage and knock-back, the bullet's path, and the camera shake it starts (shakeMode 0 is
/// none). Reset puts every field back to its default.
/// </summary>
public class AMCollisionData
{
    public GameObject trigger;
    public GameObject target;
    public string boneName;
    public string prefabsPath;
    public string prefabsPathHit;
    public string prefabsPathSound;
    public string hagPoint;
    public string soundFly;

    public bool isHard;
    public bool rotateValid;
    public bool flipWithRotate;
    public bool isOffsetSpaceWorld;
    public bool isUniqued;
    public bool lockX;
    public bool lockY;
    public bool lockZ;
    public bool lockPX;
    public bool lockPY;
    public bool lockPZ;

    public float damage;
    public float rx;
    public float ry;
    public float rz;
    public float repel;
    public float repalSpeed;
    public float hitFly;
    public float offsetX;
    public float offsetY;
    public float offsetZ;
    public float speed;
    public float radius;
    public float delay;
    public float height;

    public int count;
    public int targetType;

    public BezierSpline spline;

    public int shakeMode;
    public int shakeCount;
    public float uniformRange;
    public Vector3 shakeRange;
    public float shakeCD;
    public bool uniformCenter;
    public bool shakeFadeOut;
    public bool shakeResetPosition;
    public GameObject shakeCamera;

    public void Reset()
    {
        trigger = target = shakeCamera = null;
        boneName = prefabsPath = prefabsPathHit = prefabsPathSound = hagPoint = soundFly = null;
        isHard = rotateValid = flipWithRotate = isOffsetSpaceWorld = isUniqued = false;
        lockX = lockY = lockZ = lockPX = lockPY = lockPZ = false;
        damage = rx = ry = rz = repel = repalSpeed = hitFly = 0f;
        offsetX = offsetY = offsetZ = speed = radius = delay = height = 0f;
        count = targetType = 0;
        spline = null;
        shakeMode = shakeCount = 0;
        uniformRange = shakeCD = 0f;
        shakeRange = Vector3.zero;
        uniformCenter = shakeFadeOut = shakeResetPosition = false;
    }
}
