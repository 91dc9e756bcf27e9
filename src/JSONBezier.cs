using System;

/// <summary>
/// One curve of a bullet path, 2 to 4 points; each array holds one entry a point (see
/// AMBezierPoint).
/// </summary>
[Serializable]
public class JSONBezier
{
    public JSONVector3[] positions;
    public int[] modes;
    public int[] tgtModes;
    public string[] tgtParams;
    public bool[] worldSpace;
    public string[] targets;
    public int easeType;
}
