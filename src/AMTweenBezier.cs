/*
 * Builds Bezier curves from point lists and walks a chain of them by time. AMBezierPoint can take
 * its position from a target transform. AMBezier holds 2, 3 or 4 control points, treats them as a
 * line, a quadratic or a cubic curve, evaluates points on it and caches an arc length found by
 * numeric integration of the derivative's magnitude. BezierSpline chains curves, sums their
 * lengths and sets total time as length divided by speed. For a given time it finds the curve
 * covering that fraction of the total length, eases the local parameter and writes the point into
 * the static currPoint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AMBezierPoint
{
    public enum BezierPointMode
    {
        WorldCoord,
        Target,
    }
    public enum BezierPointTargetMode
    {
        None,
        Bone,
        HagPoint,
    }

    [SerializeField]
    public BezierPointMode mode;
    [SerializeField]
    public Transform target;
    [SerializeField]
    public BezierPointTargetMode tarMode;
    [SerializeField]
    public string tarModeParams;
    [SerializeField]
    public Vector3 offset;
    [SerializeField]
    public Vector3 position;
    [SerializeField]
    public bool useWorldSpace = true;

    /// <summary>
    /// Position changes only in Target mode with a target set; otherwise the stored position is
    /// kept. The HagPoint branch ignores offset and flipX.
    /// </summary>
    public void UpdatePosition(bool flipX)
    {
        if (mode == BezierPointMode.Target && target != null)
        {
            if (tarMode == BezierPointTargetMode.None)
            {
                position = AMTargetPosition.GetPosition(null, target, null, offset.x, offset.y, offset.z, true, true, useWorldSpace, flipX);
            }
            else if (tarMode == BezierPointTargetMode.Bone)
            {
                position = AMTargetPosition.GetPosition(null, target, tarModeParams, offset.x, offset.y, offset.z, true, true, useWorldSpace, flipX);
            }
            else if (tarMode == BezierPointTargetMode.HagPoint)
            {
                position = AMTargetPosition.GetHagPointPosition(target, tarModeParams);
            }
        }
    }
}

public class AMBezier
{
    private Vector3[] _points;
    private float _length;
    private int  _pointLen;

    /// <summary>
    /// Target-mode points are resolved here only, so later target movement does not change this
    /// curve. The positions are also written back into the passed points. For counts other than 2
    /// to 4, GetPoint leaves its output unchanged.
    /// </summary>
    public AMBezier(AMBezierPoint[] points, bool isFlipX)
    {
        _points = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i].mode == AMBezierPoint.BezierPointMode.Target)
            {
                points[i].UpdatePosition(isFlipX);
            }
            _points[i] = points[i].position;
        }
        _pointLen = points.Length;

        _length = Length(1);
    }

    public AMBezier(Vector3 start, Vector3 end)
    {
        _points = new Vector3[2] { start, end };
        _pointLen = 2;
        // A straight segment's length is exact, so no integration is needed.
        _length = Vector3.Distance(start, end);
    }

    public AMBezier(Vector3 start, Vector3 tangent, Vector3 end)
    {
        _points = new Vector3[3] { start, tangent, end };
        _pointLen = 3;
        _length = Length(1);
    }

    public AMBezier(Vector3 start, Vector3 startTangent, Vector3 endTangent, Vector3 end)
    {
        _points = new Vector3[4] { start, startTangent, endTangent, end };
        _pointLen = 4;
        _length = Length(1);
    }

    public void GetPoint(float t, ref Vector3 currPoint)
    {
        if (_pointLen == 2)
        {
            currPoint.x = _points[0].x + (_points[1].x - _points[0].x) * t;
            currPoint.y = _points[0].y + (_points[1].y - _points[0].y) * t;
            currPoint.z = _points[0].z + (_points[1].z - _points[0].z) * t;
        }
        else if (_pointLen == 3)
        {
            // Quadratic Bernstein form (1-t)²P0 + 2t(1-t)P1 + t²P2. At t = 0.5 the weights are
            // 0.25, 0.5 and 0.25.
            float e = 1.0f - t;
            float e2 = e * e;
            float t2 = t * t;
            float twoet = 2.0f * t * e;

            currPoint.x = e2 * _points[0].x + twoet * _points[1].x + t2 * _points[2].x;
            currPoint.y = e2 * _points[0].y + twoet * _points[1].y + t2 * _points[2].y;
            currPoint.z = e2 * _points[0].z + twoet * _points[1].z + t2 * _points[2].z;
        }
        else if (_pointLen == 4)
        {
            // Cubic weights (1-t)³, 3t(1-t)², 3t²(1-t) and t³. At t = 0.5 they are 0.125, 0.375,
            // 0.375 and 0.125.
            float e = 1.0f - t;
            float o3 = e * e * e;
            float o1to2 = e * e;
            float outsq = t * t;
            float outcu = t * t * t;

            float o1to2bypt = o1to2 * t * 3;
            float outsqbyoo = outsq * e * 3;

            currPoint.x = o3 * _points[0].x + o1to2bypt * _points[1].x + outsqbyoo * _points[2].x + outcu * _points[3].x;
            currPoint.y = o3 * _points[0].y + o1to2bypt * _points[1].y + outsqbyoo * _points[2].y + outcu * _points[3].y;
            currPoint.z = o3 * _points[0].z + o1to2bypt * _points[1].z + outsqbyoo * _points[2].z + outcu * _points[3].z;
        }
    }

    public float GetLength()
    {
        return _length;
    }
    /// <summary>
    /// Scales the whole length linearly by t, which equals arc length at parameter t only for the
    /// straight segment.
    /// </summary>
    public float GetLength(float t)
    {
        return _length * t;
    }

    public int GetPointCount()
    {
        return _pointLen;
    }
    public Vector3 GetPoint(int idx)
    {
        return _points[idx];
    }
    /// <summary>
    /// The cached length is not recomputed here.
    /// </summary>
    public void SetPoint(int idx, Vector3 point)
    {
        _points[idx] = point;
    }

    /// <summary>
    /// Magnitude of the curve's derivative at u, which Length integrates into arc length.
    /// </summary>
    protected float CalSpeed(float u)
    {
        float sx = CalSpeedX(u);
        float sy = CalSpeedY(u);
        float sz = CalSpeedZ(u);

        return Mathf.Sqrt(sx * sx + sy * sy + sz * sz);
    }
    protected float CalSpeedX(float u)
    {
        float speedX = 0;
        if (_pointLen == 3)
        {
            // Quadratic derivative: 2(P1-P0) + 2u(P0-2P1+P2).
            speedX = 2 * (_points[1].x - _points[0].x);
            speedX += u * 2 * (_points[0].x - 2 * _points[1].x + _points[2].x);
        }
        else if (_pointLen == 4)
        {
            // Cubic derivative expanded in powers of u: 3(P1-P0) + 6u(P0-2P1+P2) +
            // 3u²(P3-P0+3(P1-P2)).
            speedX = 3 * (_points[1].x - _points[0].x);

            float powU2 = u;
            speedX += powU2 * 6 * (_points[0].x + _points[2].x - 2 * _points[1].x);

            powU2 *= u;
            speedX += powU2 * 3 * (_points[3].x - _points[0].x + 3 * (_points[1].x - _points[2].x));
        }

        return speedX;
    }
    protected float CalSpeedY(float u)
    {
        float speedY = 0;
        if (_pointLen == 3)
        {
            speedY = 2 * (_points[1].y - _points[0].y);
            speedY += u * 2 * (_points[0].y - 2 * _points[1].y + _points[2].y);
        }
        else if (_pointLen == 4)
        {
            speedY = 3 * (_points[1].y - _points[0].y);

            float powU2 = u;
            speedY += powU2 * 6 * (_points[0].y + _points[2].y - 2 * _points[1].y);

            powU2 *= u;
            speedY += powU2 * 3 * (_points[3].y  -_points[0].y + 3 * (_points[1].y - _points[2].y));
        }

        return speedY;
    }
    protected float CalSpeedZ(float u)
    {
        float speedZ = 0;
        if (_pointLen == 3)
        {
            speedZ = 2 * (_points[1].z - _points[0].z);
            speedZ += u * 2 * (_points[0].z - 2 * _points[1].z + _points[2].z);
        }
        else if (_pointLen == 4)
        {
            speedZ = 3 * (_points[1].z - _points[0].z);

            float powU2 = u;
            speedZ += powU2 * 6 * (_points[0].z + _points[2].z - 2 * _points[1].z);

            powU2 *= u;
            speedZ += powU2 * 3 * (_points[3].z - _points[0].z + 3 * (_points[1].z - _points[2].z));
        }

        return speedZ;
    }

    /// <summary>
    /// Composite Simpson's rule over [0, t]: each of n subintervals adds its two ends and four
    /// times its midpoint, all times dt/6.
    /// </summary>
    protected float Length(float t)
    {
        if (_pointLen == 2)
        {
            return Vector3.Distance(_points[0], _points[1]) * t;
        }

        // n is 100·t rounded to the nearest integer, so t = 1 gives n = 100 and dt = 0.01. Any t
        // below 0.005 gives n = 0, and the length returns as 0.
        int n = (int)(100 * t + 0.5f);

        if (n == 0)
        {
            return 0;
        }

        float dt = t / (float)n;
        float s1 = 0;
        float s2 = 0;
        float u = 0;

        for (int i = 0; i < n; i++)
        {
            // s1 sums the midpoints (weight 4). s2 sums the interior nodes (weight 2), skipping u
            // = 0 because fSum adds that end separately.
            s1 += CalSpeed(u + dt * 0.5f);

            if (i > 0)
            {
                s2 += CalSpeed(u);
            }
            
            u += dt;
        }

        // The two outer ends get weight 1: (dt/6)·(f(0) + 4·s1 + 2·s2 + f(t)).
        float fSum = CalSpeed(0) + CalSpeed(t);
        fSum += 4 * s1 + 2 * s2; 
        fSum *= dt / 6;

        return fSum;
    }
}

public class BezierSpline {
    [LuaInterface.NoToLua]
    public static Vector3 currPoint;

    private List<AMBezier> _beziers = new List<AMBezier>();
    private List<AMTween.EaseType> _beziersEase = new List<AMTween.EaseType>();
    private float _length = 0;
    private AMTween.EaseType _easeType = AMTween.EaseType.linear;
    /// <summary>
    /// _timeCount is recomputed only in AddBezier, so a speed set afterwards does not change the
    /// total time.
    /// </summary>
    private float _speed = 80;
    private float _timeCount = 0;
    [LuaInterface.NoToLua]
    public bool useUniformEaseType = true;

    [LuaInterface.NoToLua]
    public void SetEaseType(AMTween.EaseType easeType)
    {
        _easeType = easeType;
    }

    [LuaInterface.NoToLua]
    public void SetSpeed(float speed)
    {
        _speed = speed;
    }

    public float GetTimeCount()
    {
        return _timeCount;
    }

    [LuaInterface.NoToLua]
    public void AddBezier(AMBezierPoint[] points, AMTween.EaseType easeType, bool isFlipX)
    {
        AMBezier b = new AMBezier(points, isFlipX);
        _beziers.Add(b);
        _beziersEase.Add(easeType);
        _length += b.GetLength();
        // For example, lengths 40 and 120 at speed 80 give a total time of 160/80 = 2 seconds.
        _timeCount = _length / _speed;
    }

    [LuaInterface.NoToLua]
    public void Simulate(float time)
    {
        if (_beziers.Count == 0)
        {
            return;
        }

        AMBezier bezier = null;
        float newT = 1;
        AMTween.EaseType easeType;
        // Time becomes a fraction of the total. Values past 1 reach no segment end, so they land
        // on the last segment with newT 1.
        GetBezierByTime(time / _timeCount, out bezier, out newT, out easeType);
        if (useUniformEaseType)
        {
            easeType = _easeType;
        }
        AMTween.EasingFunction func = AMTween.GetEasingFunction(easeType);
        // Easing reshapes the segment's curve parameter rather than its arc length, so speed along
        // a curved segment is not uniform.
        newT = func(0, 1, newT, null);
        bezier.GetPoint(newT, ref currPoint);
    }

    public void Simulate(float time, out float x, out float y, out float z)
    {
        x = y = z = 0;

        if (_beziers.Count == 0)
        {
            return;
        }

        AMBezier bezier = null;
        float newT = 1;
        AMTween.EaseType easeType;
        GetBezierByTime(time / _timeCount, out bezier, out newT, out easeType);
        if (useUniformEaseType)
        {
            easeType = _easeType;
        }
        AMTween.EasingFunction func = AMTween.GetEasingFunction(easeType);
        newT = func(0, 1, newT, null);
        bezier.GetPoint(newT, ref currPoint);

        x = currPoint.x;
        y = currPoint.y;
        z = currPoint.z;
    }

    /// <summary>
    /// Scans segments in order for the first whose cumulative end reaches the target length. With
    /// lengths 40 and 120 and t = 0.5, objLen is 80: the first segment ends at 40, the second at
    /// 160, and newT = (80-40)/120 ≈ 0.333.
    /// </summary>
    private void GetBezierByTime(float t, out AMBezier bezier, out float newT, out AMTween.EaseType easeType)
    {
        float objLen = _length * t;
        float currLen = 0;
        // Defaults to the last segment at newT 1 for when no cumulative end reaches objLen.
        int idx = _beziers.Count - 1;
        bezier = _beziers[idx];
        easeType = _beziersEase[idx];
        newT = 1;
        for (int i = 0; i <= idx; i++)
        {
            float len = _beziers[i].GetLength();
            float maxLen = currLen + len;
            if (maxLen >= objLen)
            {
                bezier = _beziers[i];
                newT = Mathf.Clamp01((objLen - currLen) / len);
                easeType = _beziersEase[i];
                break;
            }

            currLen = maxLen;
        }
    }
}
