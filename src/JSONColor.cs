/*
 * Holds one colour's four channels as plain serializable floats.
 */
using System;

[Serializable]
public class JSONColor
{
    public float r;
    public float g;
    public float b;
    public float a;
}
