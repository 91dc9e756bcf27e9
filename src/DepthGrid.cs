/*
 * Describes a 2D line as A·x + B·y + C = 0 through two points. A direction vector picks which side
 * of the starting point counts as occluding. UnitDepthAreadAdapter is a trigger component that
 * keeps one such line and sets itself as inAdapter on SceneUnits entering its trigger.
 * DepthFilter.FilterWithDepthAdapter reads that line to shift those units' depth.
 */
using UnityEngine;

public class StraightLineEquation
{
    public float A;
    public float B;
    public float C;
    public int zOrder;
    public float yRange; 

    private Vector2 _dir;
    private Vector2 _posStarted;

    public StraightLineEquation(Vector2 posStarted, Vector2 posEnd) 
    {
        Calculate(posStarted, posEnd);
    }

    public StraightLineEquation() { }


    public void Calculate(Vector2 posStarted, Vector2 posEnd)
    {
        // These coefficients make both points satisfy the equation. Example: (0,1) to (2,3) gives
        // A 2, B -2, C 2, which is y = x + 1.
        A = posEnd.y - posStarted.y;
        B = posStarted.x - posEnd.x;
        C = (posEnd.x*posStarted.y) - (posStarted.x*posEnd.y);
        _posStarted = posStarted;
    }

    public float GetValue(float x) 
    {
        // For horizontal lines (A 0) and vertical lines (B 0), the start point's y is returned. A
        // vertical line has no single y for a given x.
        if (B == 0 || A == 0)
            return _posStarted.y;
        float tmpy = x*A;
        return (-C - tmpy)/B;
    }


    public float GetYBase()
    {
        return _posStarted.y;
    }

    public bool IsValid()
    {
        // False when both points share the same y.
        return (A != 0.0f);
    }

    public void SetDir(Vector2 dir)
    {
        _dir = dir;
    }

    public bool IsOcclusion(float posX, float posY)
    {
        var a = new Vector2(posX-_posStarted.x, posY-_posStarted.y);
        
        // Vector2.Angle is unsigned, so this is true when the offset from the start lies within 90
        // degrees of the direction. An offset exactly perpendicular to the direction gives false.
        return Vector2.Angle(a, _dir) < 90;
    }
}

public class UnitDepthAreadAdapter : MonoBehaviour
{
    private StraightLineEquation _line;

    public void CalculateLine(float startPosX, float startPosY, float endPosX, float endPosY, float dirX, float dirY)
    {
        if (_line == null)
        {
            _line = new StraightLineEquation();
        }        

        // Reuses the same line object, so a StraightLineEquation already returned by GetLine sees
        // the new values.
        _line.Calculate(new Vector2(startPosX,startPosY), new Vector2(endPosX,endPosY));
        _line.SetDir(new Vector2(dirX, dirY));
    }

    public StraightLineEquation GetLine()
    {
        return _line;
    }

    void OnTriggerEnter(Collider collider)
    {
        SceneUnit unit = collider.GetComponentInParent<SceneUnit>();
        unit.inAdapter = this;
    }

    void OnTriggerExit(Collider collider)
    {
        SceneUnit unit = collider.GetComponentInParent<SceneUnit>();
        // Clears only if no other adapter has claimed the unit since. With overlapping adapters,
        // the one entered most recently stays set.
        if (unit.inAdapter == this)
            unit.inAdapter = null;
    }
}
