using UnityEngine;

/// <summary>
/// Shared scratch vectors: a caller fills one field by field and hands it on, without making a
/// new vector each time. Main thread only.
/// </summary>
public static class GlobalObject
{
    public static Vector2 gVec2;

    public static Vector3 gVec3;
}
