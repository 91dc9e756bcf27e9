/*
 * A scene object that reports loading and hiding to the controller's listener and names its
 * instance by objectId.
 */
using UnityEngine;

public class SceneObjectMonster : SceneObjectBase
{
	public int zoneId;
	public int monsterId;
	public int objectId;
	public bool motion;
	
	public SceneObjectMonster(int objectId, string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
		: base(assetPath, position, scale, rotate, size, sizeCenter, elementLayer)
	{
		this.objectId = objectId;
	}
	
	/// <summary>
	/// Point test where the min edges count as inside and the max edges do not.
	/// </summary>
	public bool isContain(Vector2 targetRect)
	{
		return SceneUtils.IsContains(_bounds, targetRect);
	}
	
	public override bool OnVisible(Transform parent)
	{
		// The parent argument is ignored, and null is passed to the base.
		base.OnVisible(null);
		return false;
	}
	
	public override void OnInVisible()
	{
		if (_controller != null && _controller.objectListener != null)
		{
			_controller.objectListener.OnMonsterInVisible(this);
		}
		base.OnInVisible();
	}
	
	protected override void OnResourcesLoadDone(Framework.Resource res)
	{
		base.OnResourcesLoadDone(res);
		if (_gameObject != null && _controller != null && _controller.objectListener != null)
		{
			_controller.objectListener.OnMonsterVisible(this);
			if (_gameObject.transform.parent != null) {
				_gameObject.transform.localPosition = new Vector3(0, 0, _position.z);
			}
			_gameObject.name = "Monster_" + objectId;
		}
	}
}
