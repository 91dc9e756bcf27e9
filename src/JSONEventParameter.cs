using System;

/// <summary>
/// One argument of a sendmessage or invokemethod event; the event's name decides which value is
/// read.
/// </summary>
[Serializable]
public class JSONEventParameter
{
    public string val_string;
    public float val_float;
    public int val_int;
    public bool val_bool;
    public JSONVector3 val_vect3;
}
