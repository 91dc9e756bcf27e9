/*
 * Rotates a point about a center on one world axis. Each method moves the point relative to the
 * center, rotates it by the angle in degrees with Quaternion.AngleAxis, then adds the center back.
 */
using UnityEngine;

/// <summary>
/// 中心点旋转
/// </summary>
public class RotationAround
{
    /// <summary>
    /// 绕X轴旋转
    /// </summary>
    public static Vector3 RotateRoundX(Vector3 position, Vector3 center, float angle)
    {
        Vector3 point = Quaternion.AngleAxis(angle, Vector3.right) * (position - center);
        Vector3 destPos = center + point;

        return destPos;
    }

    /// <summary>
    /// 绕Y轴旋转
    /// </summary>
    public static Vector3 RotateRoundY(Vector3 position, Vector3 center, float angle)
    {
        // For example, (1,0,0) rotated 90 degrees around the origin gives (0,0,-1).
        Vector3 point = Quaternion.AngleAxis(angle, Vector3.up) * (position - center);
        Vector3 destPos = center + point;

        return destPos;
    }

    /// <summary>
    /// 绕Z轴旋转
    /// </summary>
    public static Vector3 RotateRoundZ(Vector3 position, Vector3 center, float angle)
    {
        Vector3 point = Quaternion.AngleAxis(angle, Vector3.forward) * (position - center);
        Vector3 destPos = center + point;

        return destPos;
    }
}
