/*
 * A scene object that tells the controller's listener when it is shown or hidden and names its
 * instance by npcId.
 */
using UnityEngine;

public class SceneObjectNpc : SceneObjectBase
{
	public int npcId;
	public bool motion;
	public Vector3 hudOffset;
	
	public SceneObjectNpc(int npcId, string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
		: base(assetPath, position, scale, rotate, size, sizeCenter, elementLayer)
	{
		this.npcId = npcId;
	}
	
	public override bool OnVisible(Transform parent)
	{
		base.OnVisible(null);
		return false;
	}
	
	public override void OnInVisible()
	{
		// The listener is told before the base hide runs.
		if (_controller != null && _controller.objectListener != null)
		{
			_controller.objectListener.OnNpcInVisible(this);
		}
		base.OnInVisible();
	}
	
	protected override void OnResourcesLoadDone(Framework.Resource res)
	{
		base.OnResourcesLoadDone(res);
		if (_gameObject != null && _controller != null && _controller.objectListener != null)
		{
			_controller.objectListener.OnNpcVisible(this);
			// An instance that the listener placed under a parent is moved to the parent's origin,
			// keeping its own z.
			if (_gameObject.transform.parent != null) {
				_gameObject.transform.localPosition = new Vector3(0, 0, _position.z);
			}
			_gameObject.name = "NPC_" + npcId;
		}
	}
}
