using Framework;
using System.Collections.Generic;

/// <summary>
/// 寻路节点
/// </summary>
public class UnitPathNode : IPoolableObject {
	public float x;
	public float y;

	public UnitPathNode() {
	}

	/// <summary>
	/// This clears the node when it is reused from the pool.
	/// </summary>
	public void Reset() {
		x = 0f;
		y = 0f;
	}
}

/// <summary>
/// 单位寻路结果
/// </summary>
public class UnitPath {
	/// <summary>
	/// 站位
	/// </summary>
	private List<UnitPathNode> _pathList = new List<UnitPathNode>();
	
	public UnitPath() {
	}

	/// <summary>
	/// 逆序
	/// </summary>
	[LuaInterface.NoToLua]
	public void Reverse() {
		_pathList.Reverse();
	}

	/// <summary>
	/// 路径长度
	/// </summary>
	public int Length {
		get { return _pathList.Count; }
	}

	/// <summary>
	/// 取得路径站位
	/// </summary>
	[LuaInterface.NoToLua]
	public UnitPathNode GetPathPoint(int index) {
		int len = _pathList.Count;
		if (index < 0 || index > len - 1) {
			return null;
		}
		return _pathList[index];
	}

	/// <summary>
	/// 获取路径
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void GetPathPoint(int index, out float x, out float y) {
		// An out-of-range index yields (-1, -1).
		int len = _pathList.Count;
		if (index < 0 || index > len - 1) {
			x = -1;
			y = -1;
			return;
		}
		x = _pathList[index].x;
		y = _pathList[index].y;
	}

	/// <summary>
	/// 取得路径站位列表
	/// </summary>
	[LuaInterface.NoToLua]
	public List<UnitPathNode> GetPoints() {
		return _pathList;
	}

	/// <summary>
	/// 添加路径站位
	/// </summary>
	[LuaInterface.NoToLua]
	public void Add(UnitPathNode point) {
		_pathList.Add(point);
	}

	/// <summary>
	/// 添加路径站位
	/// </summary>
	[LuaInterface.NoToLua]
	public void Add(float x, float y) {
		UnitPathNode newNode = Singleton<ObjectPool<UnitPathNode>>.Instance.GetObject();
		newNode.x = x;
		newNode.y = y;
		Add(newNode);
	}

	/// <summary>
	/// 移除路径站位。
	/// </summary>
	/// <param name="index">Index.</param>
	[LuaInterface.NoToLua]
	public void Remove(int index) {
		int len = _pathList.Count;
		if (index < 0 || index > len - 1) {
			return;
		}
		// The node goes back to the pool, so references callers still hold may be reused.
		Singleton<ObjectPool<UnitPathNode>>.Instance.DisposeObject(_pathList[index]);
		_pathList.RemoveAt(index);
	}

	/// <summary>
	/// 替换路径站位。
	/// </summary>
	[LuaInterface.NoToLua]
	public void Set(int idx, float x, float y) {
		// There is no range check, so List indexing throws for a bad idx. The old node is pooled
		// before the new one takes its place.
		Singleton<ObjectPool<UnitPathNode>>.Instance.DisposeObject(_pathList[idx]);
		UnitPathNode newNode = Singleton<ObjectPool<UnitPathNode>>.Instance.GetObject();
		newNode.x = x;
		newNode.y = y;
		_pathList[idx] = newNode;
	}

	/// <summary>
	/// 清理路径
	/// </summary>
	public void Clear() {
		int n = _pathList.Count;
		for (int i = 0; i < n; ++i) {
			// Every node is returned to the pool. Nodes read earlier must not be used after Clear.
			Singleton<ObjectPool<UnitPathNode>>.Instance.DisposeObject(_pathList[i]);
		}
		_pathList.Clear();
	}
}
