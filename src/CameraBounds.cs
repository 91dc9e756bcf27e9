/*
 * Keeps a GameObject's x and y inside a rectangle by clamping its position in LateUpdate, after
 * other scripts have moved it that frame. BoundCamera adds or reuses the component and sets the
 * rectangle, and UnBoundCamera removes it at once. z is left unchanged.
 */
using System;
using UnityEngine;

public class CameraBounds : MonoBehaviour {
    private float[] _cameraBounds;
    private Transform _sceneCam;

    public static void BoundCamera(GameObject go, float minX, float minY, float maxX, float maxY)
    {
        var cameraBounds = go.GetComponent<CameraBounds>();
        if (cameraBounds == null)
        {
            cameraBounds = go.AddComponent<CameraBounds>();
        }
        cameraBounds.SetCameraBounds(minX, minY, maxX, maxY);
    }

    public static void UnBoundCamera(GameObject go)
    {
        var cameraBounds = go.GetComponent<CameraBounds>();
        if (cameraBounds != null)
        {
            UnityEngine.Object.DestroyImmediate(cameraBounds);
        }
    }

	void Awake () {
	    _sceneCam = transform;
	}
	
    
    public void SetCameraBounds(float minX, float minY, float maxX, float maxY)
    {
        // Stored as minX, maxX, minY, maxY, which is not the parameter order. LateUpdate reads the
        // values in this layout.
        _cameraBounds = new[] { minX, maxX, minY, maxY };
    }

	public void LateUpdate () 
    {
	    if (_cameraBounds != null) 
        {
	    	var pos = _sceneCam.position;
	    	pos.x = Mathf.Max(_cameraBounds[0], pos.x);
	    	pos.y = Mathf.Max(_cameraBounds[2], pos.y);
	    	// Max is applied before Min, so if a minimum exceeds its maximum, the maximum wins.
	    	// Example: x 5 with bounds 0..3 becomes 3.
	    	pos.x = Mathf.Min(_cameraBounds[1], pos.x);
	    	pos.y = Mathf.Min(_cameraBounds[3], pos.y);
            _sceneCam.position = pos;
	    }
	}
}
