/*
 * Stores a point as three serializable floats; toVector3 rebuilds the Unity Vector3.
 */
using System;
using UnityEngine;

[Serializable]
public class JSONVector3
{
    public float x;
    public float y;
    public float z;

    public Vector3 toVector3()
    {
        return new Vector3(x, y, z);
    }
}
