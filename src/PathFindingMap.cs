using Framework;
using UnityEngine;

/// <summary>
/// Map寻路类
/// </summary>
public abstract class PathFindingMap : IBarrierMap {
	protected AStar _aStar;

	/// <summary>
	/// 占地宽度.
	/// </summary>
	/// <returns>The barrier width.</returns>
	public abstract uint GetBarrierWidth();
	/// <summary>
	/// 占地高度.
	/// </summary>
	/// <returns>The barrier height.</returns>
	public abstract uint GetBarrierHeight();
	/// <summary>
	/// 是否占地
	/// </summary>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public abstract bool IsBarrier(int row, int col);

	/// <summary>
	/// 是否能通过
	/// </summary>
	/// <param name="fromRow"></param>
	/// <param name="fromCol"></param>
	/// <param name="toRow"></param>
	/// <param name="toCol"></param>
	/// <returns></returns>
	public abstract bool CanCellWalkThrough(int fromRow, int fromCol, int toRow, int toCol);
	/// <summary>
	/// 位置转换.
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public abstract Vector2 GetPosition(int row, int col);
	/// <summary>
	/// 格子转换
	/// </summary>
	/// <returns>The map index.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public abstract void GetMapIndex(Vector2 pos, ref int row, ref int col);
	/// <summary>
	/// 检查是否能直线走 
	/// </summary>
	/// <returns>The cell walk through.</returns>
	/// <param name="fromRow">From row.</param>
	/// <param name="fromCol">From col.</param>
	/// <param name="toRow">To row.</param>
	/// <param name="toCol">To col.</param>
	public virtual bool IsCellWalkThrough(int fromRow, int fromCol, int toRow, int toCol) {
		return false;
	}

	/// <summary>
	/// 寻路
	/// </summary>
	/// <returns>The path.</returns>
	/// <param name="fromRow">From row.</param>
	/// <param name="fromCol">From col.</param>
	/// <param name="toRow">To row.</param>
	/// <param name="toCol">To col.</param>
	public AStarPathResult FindPath(int fromRow, int fromCol, int toRow, int toCol) {
		// Rows are bounded by the barrier width and columns by the height. GetNearestWalkbaleGrid
		// uses the same mapping.
		int numRows = (int)GetBarrierWidth();
		int numCols = (int)GetBarrierHeight();
		// 起点超出范围
		if (fromRow < 0 || fromRow >= numRows || fromCol < 0 || fromCol >= numCols) {
			return null;
		} 
		// 终点超出范围
		if (toRow < 0 || toRow >= numRows || toCol < 0 || toCol >= numCols) {
			return null;
		}
		
		// 从终点寻找一个最近的【可走点】
		if (!GetNearestWalkbaleGrid(fromRow, fromCol, toRow, toCol, ref toRow, ref toCol)) {
			return null;
		}
		// 起点与终点相同
		if (fromRow == toRow && fromCol == toCol) {
			// A destination that is the start cell, or that moved onto it, yields null, the same
			// as no path.
			return null;
		}
		// 寻路
		if (_aStar == null) {
			// A single AStar instance is created lazily and reused for this map.
			_aStar = new AStar(this);
		}
		return _aStar.FindPath(fromRow, fromCol, toRow, toCol);
	}

	/// <summary>
	/// 获取路径
	/// </summary>
	/// <param name="pathResult">Path result.</param>
	/// <param name="paths">Paths.</param>
	public virtual bool GetPath(AStarPathResult pathResult, UnitPath paths) {
		if (pathResult == null) {
			return false;
		}
		var pointsResult = pathResult.GetPoints();
		if (pointsResult == null) {
			return false;
		}
		paths.Clear();
		int lens = pointsResult.Count;
		// 从[1] 开始
		for (int i = 1; i < lens; i++) {
			Vector2 pos = GetPosition(pointsResult[i].gridX, pointsResult[i].gridY);
			paths.Add(pos.x, pos.y);
		}
		// The A* result is emptied once its points have been copied.
		pathResult.Clear();
		return true;
	}

	/// <summary>
	/// 取得最近可走格子
	/// </summary>
	/// <returns><c>true</c>, if nearwarkbale grid was gotten, <c>false</c> otherwise.</returns>
	/// <param name="fromRow">From row.</param>
	/// <param name="fromCol">From col.</param>
	/// <param name="toRow">To row.</param>
	/// <param name="toCol">To col.</param>
	/// <param name="newRow">New row.</param>
	/// <param name="newCol">New col.</param>
	public bool GetNearestWalkbaleGrid(int fromRow, int fromCol, int toRow, int toCol, ref int newRow, ref int newCol) {
		if (!IsBarrier(toRow, toCol)) {
			newRow = toRow;
			newCol = toCol;
			return true;
		}
		// This walks from the target toward the start one unit at a time. With the target (5,5)
		// and the start (2,1), the offset is (-3,-4) and the length is 5, so (4,4) is tried first.
		// If from equals to, the loop never runs and this returns false.
		int rStart = fromRow - toRow;
		int cStart = fromCol - toCol;
		float spamCountVertical = 1;
		float rowColumn = Mathf.Sqrt(cStart * cStart + rStart * rStart);
		int ri, ci;
		float curSpan;
		int numRows = (int)GetBarrierWidth();
		int numCols = (int)GetBarrierHeight();
		for (float i = 1; i < (rowColumn + spamCountVertical); i += spamCountVertical) {
			curSpan = i / rowColumn;
			ri = toRow + Mathf.RoundToInt(rStart * curSpan);
			ci = toCol + Mathf.RoundToInt(cStart * curSpan);
			// Leaving the grid ends the search with no cell found.
			if (ri >= numRows || ri < 0 || ci >= numCols || ci < 0) {
				break;
			}
			if (!IsBarrier(ri, ci)) {
				newRow = ri;
				newCol = ci;
				return true;
			}
		}
		return false;
	}
}
