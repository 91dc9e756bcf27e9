/*
 * A scene object that reports showing and hiding to the controller's listener and names its
 * instance by playerId.
 */
using UnityEngine;

public class SceneObjectPlayer : SceneObjectBase
{
	public string playerId;
	
	public SceneObjectPlayer(string playerId, string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
		: base(assetPath, position, scale, rotate, size, sizeCenter, elementLayer)
	{
		this.playerId = playerId;
	}
	
	public override bool OnVisible(Transform parent)
	{
		base.OnVisible(null);
		return false;
	}
	
	public override void OnInVisible()
	{
		if (_controller != null && _controller.objectListener != null)
		{
			// The listener hears of the hide before the base hide runs.
			_controller.objectListener.OnPlayerInVisible(this);
		}
		base.OnInVisible();
	}
	
	protected override void OnResourcesLoadDone(Framework.Resource res)
	{
		base.OnResourcesLoadDone(res);
		if (_gameObject != null && _controller != null && _controller.objectListener != null)
		{
			_controller.objectListener.OnPlayerVisible(this);
			// Under a parent, the instance sits at the parent's origin and keeps its own z depth.
			if (_gameObject.transform.parent != null) {
				_gameObject.transform.localPosition = new Vector3(0, 0, _position.z);
			}
			_gameObject.name = "Player_" + playerId;
		}
	}
}
