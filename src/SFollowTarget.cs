/*
 * Places this object at the target's position plus fixed offsets, but only on frames where the
 * target has moved.
 */
using UnityEngine;

public class SFollowTarget : MonoBehaviour
{
	public Transform target;
	public float offsetX3D = 0f;
	public float offsetY3D = 3.2f;
	public float offsetZ3D = 0f;
	public bool alwayUseable = true;
	
	private Transform _transform;
	private Vector3 _lastPos;
	
	void Awake()
	{
		_transform = transform;
	}
	
	void Start()
	{
		if (target == null)
		{
			// Disabling the component keeps LateUpdate from reading a missing target.
			enabled = false;
		}
	}
	
	void LateUpdate()
	{
		Vector3 postion = target.position;
		if (_lastPos == postion) {
			return;
		}
		_lastPos = postion;
		postion.x += offsetX3D;
		postion.y += offsetY3D;
		postion.z += offsetZ3D;
		_transform.position = postion;
		// When alwayUseable is false, the component removes itself after its first move.
		if (!alwayUseable) {
			Destroy(this);
		}
	}
}
