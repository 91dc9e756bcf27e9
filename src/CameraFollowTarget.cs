/*
 * Moves the camera to a target's position plus fixed offsets in each LateUpdate. x and z are
 * clamped so that an orthographic view stays inside the bounds from SetCameraBound. The view's
 * half-height is orthographicSize and its half-width is aspect times that. Both SetTarget and
 * SetCameraBound must have been called, and frames where the target has not moved are skipped.
 */
using UnityEngine;

public class CameraFollowTarget : MonoBehaviour
{
    public float offsetX3D;
    public float offsetZ3D;
    public float offsetY3D = 3.2f;

	bool isStart;
	 Transform target;

	private Transform _transform;
	private Camera _camera;

	void Awake () {
	    _transform = transform;
		_camera = transform.GetComponent<Camera>();
	}

	public void SetTarget(GameObject go)
	{
		target = go.transform;
		isStart = true;
	}
	
	float[] initCameraBounds;
	float[] cameraBounds;
	Vector3 _lastPos;

	public void SetCameraBound(float minX, float minZ, float maxX, float maxZ)
	{
		initCameraBounds = new[] { minX, maxX, minZ, maxZ };
		cameraBounds = new[] { minX, maxX, minZ, maxZ };
	}

	void LateUpdate ()
	{
		if (!isStart)
			return ;
		Vector3 targetpos = target.position;
		// Because unmoved frames are skipped, changes to orthographicSize or aspect take effect
		// only when the target next moves.
		if (_lastPos == targetpos) {
			return ;
		}
		_lastPos = targetpos;
		targetpos.x += offsetX3D;
		targetpos.y += offsetY3D;
		targetpos.z += offsetZ3D;
		float size = _camera.orthographicSize;
		// Example: orthographicSize 5 and aspect 1.6 give a half-width of 8, so x bounds of 0..100
		// let the camera center range over 8..92.
		float t_halfWith = _camera.aspect * size;
		cameraBounds [0] = initCameraBounds [0] + t_halfWith;
		cameraBounds [1] = initCameraBounds [1] - t_halfWith;
		cameraBounds [2] = initCameraBounds [2] + size;
		cameraBounds [3] = initCameraBounds [3] - size;
		// Clamps to the minimum and then to the maximum. When the view is wider than the bounds,
		// the maximum side wins.
		targetpos.x = cameraBounds [0] >= targetpos.x ? cameraBounds [0] : targetpos.x;
		targetpos.z = cameraBounds [2] >= targetpos.z ? cameraBounds [2] : targetpos.z;
		targetpos.x = cameraBounds [1] <= targetpos.x ? cameraBounds [1] : targetpos.x;
		targetpos.z = cameraBounds [3] <= targetpos.z ? cameraBounds [3] : targetpos.z;

		_transform.position = targetpos;
	}

	void OnDestroy() { }
}
