// 功能：基于背包格子的场景单位
using System.Collections.Generic;
using UnityEngine;
using Framework;
using LuaInterface;

/// <summary>
/// Keeps a scene object's z in step with its position every frame, and holds two direction tables,
/// blocked moves and walkable moves, each keyed from one cell to another.
/// </summary>
public class SceneUnit : MonoBehaviour, ISceneUnit
{
    /// <summary>
	/// 整个场景
	/// </summary>
    [NoToLua]
    public WholeScene wholeScene;
    [NoToLua]
    public GameObject depthObject;
    [NoToLua]
    public UnitDepthAreadAdapter inAdapter;

    protected Transform _transform;
    /// <summary>
    /// Nested maps keyed by fromRow, fromCol, toRow and toCol. Only the presence of a key matters,
    /// and every stored value is true. A null map means nothing has been recorded.
    /// </summary>
    protected Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, bool>>>> _blockDirections;
    protected Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, bool>>>> _walkDirections;
    private bool hide;

    /// <summary>
    /// Reuses an existing component if there is one, but always overwrites wholeScene with the
    /// argument.
    /// </summary>
    public static SceneUnit Get(GameObject go,WholeScene wholeScene)
    {
        SceneUnit unit = go.GetComponent<SceneUnit>();
        if (unit == null)
        {
            unit = go.AddComponent<SceneUnit>();
        }
        unit.wholeScene = wholeScene;
        return unit;
    }

    private void Start()
    {
        // LateUpdate reads this cached transform. Unity runs Start before the first LateUpdate.
        _transform = transform;
    }

	private void LateUpdate()
	{
        // Runs after the frame's Update calls, so z is computed from the final x and y. A null
        // wholeScene makes this throw.
        Vector3 pos = _transform.position;
        pos.z = GetZDepth(pos.x, pos.y);
        _transform.position = pos;

        int rowIndex = 0;
        int colIndex = 0;
        wholeScene.GetCellIndexByPosition(new Vector2(pos.x, pos.y), ref rowIndex, ref colIndex);
        TerrainCellType cellType = wholeScene.GetCellTypeByIndex(rowIndex, colIndex);
        if (cellType == TerrainCellType.MASK)
        {
        }
    }

	[NoToLua]
	public float GetZDepth(float x, float y)
	{
        // Without an adapter, depth depends only on y and the scene height. With one, x is also
        // passed to FilterWithDepthAdapter. Both paths use ElementLayer.Normal and 0.
        if (inAdapter == null)
        {
            return DepthFilter.Filter(y, wholeScene.size.y, ElementLayer.Normal, 0);
        }
        return DepthFilter.FilterWithDepthAdapter(x, y, wholeScene.size.y, ElementLayer.Normal, 0, inAdapter);
	}

	// from row , col to pos => (x,y)
	[NoToLua]
    public bool CanCellWalkThrough(int fromRow, int fromCol, int toRow, int toCol)
    {
        // Walks the four levels and returns false at the first missing key, so an unrecorded or
        // cleared move reads as not walkable. Moves are directional: after
        // RecordWalkable(2,3,2,4), the move (2,3,2,4) is true while (2,4,2,3) is false.
        if (_walkDirections == null) return false;
        Dictionary<int, Dictionary<int, Dictionary<int, bool>>> fromRows = null;
        if (!_walkDirections.TryGetValue(fromRow, out fromRows)) return false;
        Dictionary<int, Dictionary<int, bool>> fromCols = null;
        if (!fromRows.TryGetValue(fromCol, out fromCols)) return false;
        Dictionary<int, bool> toRows = null;
        if (!fromCols.TryGetValue(toRow, out toRows)) return false;
        return toRows.ContainsKey(toCol);
    }

	/// <summary>
	/// 从哪个方向能不能挡住别人
	/// </summary>
	[NoToLua]
	public bool IsBarrier(int fromRow, int fromCol, int toRow, int toCol)
    {
        // Same lookup against the block table. A pair that was never recorded counts as no
        // barrier.
        if (_blockDirections == null) return false;
        Dictionary<int, Dictionary<int, Dictionary<int, bool>>> fromRows = null;
        if (!_blockDirections.TryGetValue(fromRow, out fromRows)) return false;
        Dictionary<int, Dictionary<int, bool>> fromCols = null;
        if (!fromRows.TryGetValue(fromCol, out fromCols)) return false;
        Dictionary<int, bool> toRows = null;
        if (!fromCols.TryGetValue(toRow, out toRows)) return false;
        return toRows.ContainsKey(toCol);
    }

	[NoToLua]
	public void RecordBarrier(int fromRow, int fromCol, int toRow, int toCol)
    {
        // Missing levels are created on demand. Each Add only runs after TryGetValue failed, so it
        // cannot hit a duplicate key.
        var direction = _blockDirections;
        if (direction == null)
        {
            direction = new Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, bool>>>>();
            _blockDirections = direction;
        }
        Dictionary<int, Dictionary<int, Dictionary<int, bool>>> fromRows = null;
        if (!direction.TryGetValue(fromRow, out fromRows))
        {
            fromRows = new Dictionary<int, Dictionary<int, Dictionary<int, bool>>>();
            direction.Add(fromRow, fromRows);
        }
        Dictionary<int, Dictionary<int, bool>> fromCols = null;
        if (!fromRows.TryGetValue(fromCol, out fromCols))
        {
            fromCols = new Dictionary<int, Dictionary<int, bool>>();
            fromRows.Add(fromCol, fromCols);
        }
        Dictionary<int, bool> toRows = null;
        if (!fromCols.TryGetValue(toRow, out toRows))
        {
            toRows = new Dictionary<int, bool>();
            fromCols.Add(toRow, toRows);
        }
        // The last level uses the indexer, so recording the same move twice is harmless.
        toRows[toCol] = true;
    }

	[NoToLua]
	public void ClearRecordBarriers()
    {
        // Drops the whole table. The next RecordBarrier starts a fresh one.
        _blockDirections = null;
    }

    [NoToLua]
    public void RecordWalkable(int fromRow, int fromCol, int toRow, int toCol)
    {
        // Same lazy build as RecordBarrier, but into _walkDirections, which CanCellWalkThrough
        // reads.
        var walkable = _walkDirections;
        if (walkable == null)
        {
            walkable = new Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, bool>>>>();
            _walkDirections = walkable;
        }
        Dictionary<int, Dictionary<int, Dictionary<int, bool>>> fromRows = null;
        if (!walkable.TryGetValue(fromRow, out fromRows))
        {
            fromRows = new Dictionary<int, Dictionary<int, Dictionary<int, bool>>>();
            walkable.Add(fromRow, fromRows);
        }
        Dictionary<int, Dictionary<int, bool>> fromCols = null;
        if (!fromRows.TryGetValue(fromCol, out fromCols))
        {
            fromCols = new Dictionary<int, Dictionary<int, bool>>();
            fromRows.Add(fromCol, fromCols);
        }
        Dictionary<int, bool> toRows = null;
        if (!fromCols.TryGetValue(toRow, out toRows))
        {
            toRows = new Dictionary<int, bool>();
            fromCols.Add(toRow, toRows);
        }
        toRows[toCol] = true;
    }

    [NoToLua]
    public void ClearWalkables()
    {
        _walkDirections = null;
    }

    public void setGray()
    {
    }
}
