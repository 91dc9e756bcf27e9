using System;

/// <summary>
/// The camera shake of a hurt or bullet action; shakeMode 0 is none.
/// </summary>
[Serializable]
public class JSONCameraShake
{
    public int shakeMode;
    public int shakeCount;
    public float uniformRange;
    public JSONVector3 shakeRange;
    public float shakeCD;
    public bool uniformCenter;
    public bool shakeFadeOut;
    public bool shakeResetPosition;
    public string cameraName;
}
