/*
 * A scene object that, once its prefab has loaded, sets the z of every child of its Architecture
 * and Decorate descendants from that child's world x and y.
 */
using UnityEngine;
using Framework;

public class SceneObjectTmx : SceneObjectBase
{
	public UnitDepthAreadAdapter inAdapter;
	public WholeScene wholeScene;
	
	public SceneObjectTmx(string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer, WholeScene whole)
		: base(assetPath, position, scale, rotate, size, sizeCenter, elementLayer)
	{
		wholeScene = whole;
	}
	
	protected override void OnResourcesLoadDone(Resource res)
	{
		base.OnResourcesLoadDone(res);
		if (_gameObject != null)
		{
			// The search is recursive, so these groups may sit at any depth under the instance; a
			// group that is missing is skipped.
			GameObject architecture = GoUtil.FindChildRecursively(_gameObject, "Architecture");
			
			if (architecture != null)
			{
				foreach (GameObject go in GameObjectUtil.GetChildren(architecture))
				{
					Vector3 pos = go.transform.position;
					pos.z = GetZDepth(pos.x, pos.y);
					go.transform.position = pos;
				}
			}
			

			GameObject decorate = GoUtil.FindChildRecursively(_gameObject, "Decorate");
			
			if (decorate != null)
			{
				foreach (GameObject go in GameObjectUtil.GetChildren(decorate))
				{
					Vector3 pos = go.transform.position;
					pos.z = GetZDepth(pos.x, pos.y);
					go.transform.position = pos;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Without inAdapter, the depth comes from y alone; with it, x is also passed to the
	/// adapter-based filter.
	/// </summary>
	public float GetZDepth(float x, float y)
	{
		if (inAdapter == null)
		{
			return DepthFilter.Filter(y, 16, ElementLayer.Normal, 0);
		}
		else
		{
			return DepthFilter.FilterWithDepthAdapter(x, y, 16, ElementLayer.Normal, 0, inAdapter);
		}
	}
}
