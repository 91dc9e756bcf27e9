/*
 * Uses reflection to read the Transform's non-public rotationOrder property and pass it to the
 * non-public GetLocalEulerAngles method, returning the result as a Vector3.
 */
using UnityEngine;
using System.Reflection;

/// <summary>
/// 原始欧拉角
/// </summary>
public class OriginEulerAngles
{
    public static Vector3 GetOriginEulerAngles(Transform transform)
    {
        var type = transform.GetType();
        // GetProperty and GetMethod return null when no such member exists, and the following
        // GetValue or Invoke call then throws.
        var rotationOrderProperty = type.GetProperty("rotationOrder", BindingFlags.Instance | BindingFlags.NonPublic);
        var rotationOrder = rotationOrderProperty.GetValue(transform, null);
        MethodInfo getLocalEulerAngles = type.GetMethod("GetLocalEulerAngles", BindingFlags.NonPublic | BindingFlags.Instance);
        var result = getLocalEulerAngles.Invoke(transform, new object[] { rotationOrder });

        return (Vector3)result;
    }
}
