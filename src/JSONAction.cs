using System;

/// <summary>
/// One action of a take on the object named go: a transform track or an event, by its method.
/// It starts at delay and lasts time seconds; what its arrays hold depends on the method (see
/// AMEventNode.FromJsonAction for the events and AMTransformNode for the tracks).
/// </summary>
[Serializable]
public class JSONAction
{
    public string method;
    public string go;
    public float delay;
    public float time;
    public int easeType;
    public float[] customEase;
    public string[] strings;
    public float[] floats;
    public bool[] bools;
    public int[] ints;
    public JSONVector3[] path;
    public JSONColor[] colors;
    public JSONEventParameter[] eventParams;
    public JSONCameraShake shake;
    public JSONBezierSpline beziers;
}
