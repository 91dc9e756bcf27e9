/*
 * A scene object tied to a grid cell that hides itself once a queried cell is within two cells of
 * it on both axes. After loading, its instance is moved under the object named CityScene and named
 * by its index.
 */
using UnityEngine;

public class SceneObjectMask : SceneObjectBase
{
	private int _index;
	private Vector2 _gird = Vector2.zero;
	private bool visible;
	
	public SceneObjectMask(int index, string assetPath, Vector2 gird, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
		: base(assetPath, position, scale, rotate, size, sizeCenter, elementLayer)
	{
		_index = index;
		_gird = gird;
		visible = true;
	}
	
	public int Index
	{
		get { return _index; }
		set { _index = value; }
	}
	
	public override bool OnVisible(Transform parent)
	{
		base.OnVisible(null);
		return false;
	}
	
	protected override void OnResourcesLoadDone(Framework.Resource res)
	{
		base.OnResourcesLoadDone(res);
		if (_gameObject != null)
		{
			GameObject go = GameObject.Find("CityScene");
			_gameObject.transform.SetParent(go.transform);
			_gameObject.name = "Mask_" + _index;
		}
	}
	
	public bool isOnView(int x, int y)
	{
		// Returns true when visible is false or when this call hides the mask; for _gird (10,10),
		// cell (12,8) hides it but (13,8) does not.
		if (!visible) {
			return true;
		}
		if (Mathf.Abs(x - _gird.x) < 3 && Mathf.Abs(y - _gird.y) < 3)
		{
			OnInVisible();
			return true;
		}
		return false;
	}
	
	public void OnInVisible() {
		base.OnInVisible();
	}
}
