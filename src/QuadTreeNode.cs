/*
 * Stores scene objects in a rectangle that is split recursively into quarters, and creates each
 * child only when an object fits inside it entirely. Insert walks down through containing children
 * up to the depth limit. It then links the object into that node's list and gives the object its
 * list entry and its owning node, which Remove uses to unlink it. Trigger and Contains only
 * descend into nodes whose bounds pass their test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuadTreeNode
{
	private int _depth;
	private Rect _bounds;
	private Vector2 _halfSize;
	private LinkedList<ISceneObject> _objectList;
	private QuadTreeNode[] _childrenNodes;
	
	public QuadTreeNode(Rect bounds, int depth)
	{
		_bounds = bounds;
		_depth = depth;
		// Each child covers one quarter, so _halfSize is also the child size: a 100x60 node has
		// 50x30 children.
		_halfSize = new Vector3(_bounds.size.x*0.5f, _bounds.size.y*0.5f); 
	}
	
	public Rect Bounds
	{
		get { return _bounds; }
	}
	
	public int Depth
	{
		get { return _depth; }
	}
	
	public LinkedList<ISceneObject> ObjectList
	{
		get { return _objectList; }
	}
	
	public void Clear()
	{
		if (_childrenNodes != null)
		{
			for (int i = 0; i < _childrenNodes.Length; ++i)
			{
				if (_childrenNodes[i] != null)
				{
					_childrenNodes[i].Clear();
				}
			}
		}
		
		if (_objectList != null)
		{
			// Objects are flagged as destroyed before the list is emptied; the child nodes stay
			// allocated.
			for (LinkedListNode<ISceneObject> p=_objectList.First; p != null; p = p.Next)
			{
				p.Value.IsDestroyed = true;
			}
			_objectList.Clear();
		}
	}
	
	public void Trigger(IDetector detector, TriggerHandle handle)
	{
		if (handle == null)
		{
			return;
		}
		
		// A node the detector misses is skipped along with its whole subtree; inside a hit node,
		// each object is still tested by its own bounds.
		if (detector.IsDetected(_bounds))
		{
			// obj
			if (_objectList != null)
			{
				for (LinkedListNode<ISceneObject> p=_objectList.First; p != null; p = p.Next)
				{
					if (detector.IsDetected(p.Value.Bounds))
					{
						handle.Invoke(p.Value);
					}
				}
			}
			// child
			if (_childrenNodes != null)
			{
				for (int i = 0; i < _childrenNodes.Length; ++i)
				{
					QuadTreeNode child = _childrenNodes[i];
					if (child != null)
					{
						child.Trigger(detector, handle);
					}
				}
			}
		}
	}
	
	public bool IsTriggered(IDetector detector, ISceneObject obj)
	{
		if (detector.IsDetected(obj.Bounds))
		{
			return true;
		}
		
		return false;
	}
	
	public bool Contains(ISceneObject obj)
	{
		if (SceneUtils.IsContains(_bounds, obj.Bounds))
		{
			if(_objectList != null && _objectList.Contains(obj))
			{
				return true;
			}
			else 
			{
				// child
				if (_childrenNodes != null)
				{
					for (int i = 0; i < _childrenNodes.Length; ++i)
					{
						if (_childrenNodes[i] != null && _childrenNodes[i].Contains(obj))
						{
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}
	
	public bool IsContains(ISceneObject obj)
	{
		if (SceneUtils.IsContains(_bounds, obj.Bounds))
		{
			return true;
		}
		return false;
	}
	
	public QuadTreeNode Insert(ISceneObject obj, int depth, int maxDepth)
	{
		if (_objectList != null && _objectList.Contains(obj))
		{
			return this;
		}
		// An object that straddles a child edge, or any object at the depth limit, stays in this
		// node's list.
		if (depth < maxDepth)
		{
			QuadTreeNode container = GetContainerNode(obj, depth);
			if (container != null)
			{
				QuadTreeNode inserted = container.Insert(obj, depth+1, maxDepth);
				if (inserted != null)
				{
					return inserted;
				}
			}
		}
		
		if (_objectList == null)
		{
			_objectList = new LinkedList<ISceneObject>();
		}
		LinkedListNode<ISceneObject> objNode = _objectList.AddFirst(obj);
		obj.SetLinkedListNode(objNode);
		obj.SetTreeNode(this);
		return this;
	}
	
	/// <summary>
	/// Searches depth-first and stops at the first node whose list holds the object.
	/// </summary>
	public bool Remove(ISceneObject obj)
	{
		// find it in objectList
		if (_objectList != null && _objectList.Contains(obj))
		{
			obj.SetTreeNode(null);
			_objectList.Remove(obj.GetLinkedListNode());
			obj.SetLinkedListNode(null);
			return true;
		}
		// find child
		if (_childrenNodes != null)
		{
			for (int i = 0; i < _childrenNodes.Length; ++i)
			{
				if (_childrenNodes[i] != null && _childrenNodes[i].Remove(obj))
				{
					return true;
				}
			}
		}
		return false;
	}
	
	protected QuadTreeNode GetContainerNode(ISceneObject obj, int depth)
	{
		QuadTreeNode ret = null;
		int _childIndex = 0;
		
		if (_childrenNodes == null)
		{
			_childrenNodes = new QuadTreeNode[QuadTree.QUADTREE_CHILDREN_COUNT];
		}
		
		for (int i = -1; i <= 1; i += 2)
		{
			for (int j = -1; j <= 1; j += 2)
			{
				// Indices 0 to 3 map to (i, j) = (-1,-1), (-1,1), (1,-1), (1,1); for a 100x100
				// node centred at (0,0), child 0 is centred at (-25,-25).
				ret = CreateNode(ref _childrenNodes[_childIndex], depth, _bounds.center + new Vector2(i*_halfSize.x*0.5f, j*_halfSize.y*0.5f), _halfSize, obj);
				if (ret != null)
				{
					return ret;
				}
				_childIndex++;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// An empty slot is filled only when the candidate rect fully contains the object, and an
	/// existing child is returned only if it contains it; otherwise the result is null.
	/// </summary>
	protected QuadTreeNode CreateNode(ref QuadTreeNode node, int depth, Vector2 centerPos, Vector2 size, ISceneObject obj)
	{
		QuadTreeNode ret = null;
		if (node == null)
		{
			Rect rect = new Rect();
			rect.size = size;
			rect.center = centerPos;
			if (SceneUtils.IsContains(rect, obj.Bounds))
			{
				QuadTreeNode child = new QuadTreeNode(rect, depth+1);
				node = child;
				ret = node;
			}
		}
		else if (SceneUtils.IsContains(node.Bounds, obj.Bounds))
		{
			ret = node;
		}
		return ret;
	}
}
