/*
 * A scene object type with no behaviour of its own; it passes every constructor argument straight
 * to SceneObjectBase.
 */
using UnityEngine;

public class SceneObjectTerrain : SceneObjectBase
{
	public SceneObjectTerrain(string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
		: base(assetPath, position, scale, rotate, size, sizeCenter, elementLayer)
	{
	}
}
