/*
 * Wraps one root QuadTreeNode and a depth limit, passing inserts, clears and detector queries to
 * that root.
 */
using UnityEngine;

public class QuadTree
{
	public static int QUADTREE_CHILDREN_COUNT = 4;
	
	private QuadTreeNode _root;
	private int _maxDepth;
	
	public QuadTree(Vector2 center, Vector2 size, int maxDepth)
	{
		_maxDepth = maxDepth;
		// Size is set before center because Unity's Rect center setter places the rect using its
		// current size.
		Rect rect = new Rect();
		rect.size = size;
		rect.center = center;
		_root = new QuadTreeNode(rect, 0);
	}
	
	public Rect Bounds
	{
		get { return _root != null ? _root.Bounds : default(Rect); }
	}
	
	public int MaxDepth
	{
		get { return _maxDepth; }
	}
	
	public void Add(ISceneObject obj)
	{
		_root.Insert(obj, 0, _maxDepth);
	}
	
	public void Clear()
	{
		_root.Clear();
	}
	
	public void Trigger(IDetector detector, TriggerHandle handle)
	{
		if (handle == null)
		{
			return;
		}
		_root.Trigger(detector, handle);
	}
	
	public static implicit operator bool(QuadTree tree)
	{
		return !(tree == null);
	}
}
