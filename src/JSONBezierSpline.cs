using System;

/// <summary>
/// The path of a bullet action: its curves end to end, and the ease the whole path uses when
/// useUniformInterp is set (each curve's own otherwise).
/// </summary>
[Serializable]
public class JSONBezierSpline
{
    public JSONBezier[] beziers;
    public int uniformEaseType;
    public bool useUniformInterp;
}
