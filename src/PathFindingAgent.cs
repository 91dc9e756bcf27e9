/*
 * Plans a route for one scene unit from a start point to a destination on the WholeScene cell
 * grid. The caller sets the scene (which also picks the main player unit), optionally sets another
 * unit, calls SetPath, then calls MoveNext. The first MoveNext after SetPath runs InitConfigs: it
 * converts both points to cells, records air-wall blocks around the start for the unit, and then
 * tries a same-cell path, a straight-line path and finally the scene's A* search, in that order.
 * Every result lands in the single reused _pathResult. isCompelete and _isReady make sure the
 * search runs only once per SetPath.
 */
using Framework;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 寻路代理
/// </summary>
public class PathFindingAgent {
	/// <summary>
	/// 是否完成
	/// </summary>
	public bool isCompelete = false;
	/// <summary>
	/// 直线寻路距离限制
	/// </summary>
	[LuaInterface.NoToLua]
	public static float DirectLinePathDist = 30f;

	/// <summary>
	/// 地图
	/// </summary>
	private WholeScene _wholeScene;
	/// <summary>
	/// 起点
	/// </summary>
	private Vector2 _starting;
	/// <summary>
	/// 终点
	/// </summary>
	private Vector2 _destination;
	/// <summary>
	/// 终点行
	/// </summary>
	private int _destinationRow;
	/// <summary>
	/// 终点列
	/// </summary>
	private int _destinationCol;
	/// <summary>
	/// 路径是否准备
	/// </summary>
	private bool _isReady = false;
	/// <summary>
	/// 寻路结果
	/// </summary>
	private UnitPath _pathResult = new UnitPath();
	/// <summary>
	/// 寻路单位
	/// </summary>
	private ISceneUnit _unit;

	/// <summary>
	/// 构建
	/// </summary>
	public PathFindingAgent(WholeScene scene) {
		// SetWholeScene reads the main player unit from the scene right away, so the scene passed
		// here must be non-null. The parameterless constructor leaves _wholeScene null, and
		// SetWholeScene must then run before SetUnit or MoveNext.
		SetWholeScene(scene);
	}

	/// <summary>
	/// 构建
	/// </summary>
	public PathFindingAgent() {
	}

	/// <summary>
	/// 设置地图
	/// </summary>
	public void SetWholeScene(WholeScene scene) {
		_wholeScene = scene;
		_unit = _wholeScene.GetMainPlayerUnit();
		// The scene's unit field is kept equal to the agent's unit. SetUnit keeps the same
		// pairing.
		_wholeScene.unit = _unit;
	}

	/// <summary>
	/// 设置单位
	/// </summary>
	[LuaInterface.NoToLua]
	public void SetUnit(ISceneUnit unit) {
		_unit = unit;
		_wholeScene.unit = _unit;
	}

	/// <summary>
	/// 设置寻路起点与终点
	/// </summary>
	[LuaInterface.NoToLua]
	public void SetPath(Vector2 posStart, Vector2 posEnd) {
		// 重复
		if (Vector2.SqrMagnitude(posStart - posEnd) == 0f) {
			// When start and end are identical, both flags are set so the next MoveNext returns an
			// empty path without touching the scene. _starting and _destination keep their
			// previous values.
			isCompelete = true;
			_isReady = true;
			return;
		}
		_starting = posStart;
		_destination = posEnd;
		// Clearing both flags makes the next MoveNext run InitConfigs for the new pair of points.
		_isReady = false;
		isCompelete = false;
		_pathResult.Clear();
	}

	/// <summary>
	/// 寻路
	/// </summary>
	public UnitPath MoveNext() {
		// The same UnitPath instance is cleared and returned on every call. A caller must use the
		// points before calling again, and every call after the first one returns an empty path.
		_pathResult.Clear();
		if (isCompelete) {
			return _pathResult;
		}
		if (!_isReady) {
			InitConfigs();
		}
		// Every branch of InitConfigs sets isCompelete, so this runs after each real search. It
		// drops the barriers that CheckUnitNearbourBarrier recorded for the unit.
		if (isCompelete && _unit != null) {
			_unit.ClearRecordBarriers();
		}
		return _pathResult;
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	private void InitConfigs() {
		// _isReady is set first, so at most one search runs per SetPath.
		_isReady = true;
		int startingRow = 0;
		int startingCol = 0;
		// The row is passed on as startX and the column as startY, and the helper methods below
		// keep that order.
		_wholeScene.GetCellIndexByPosition(_starting, ref startingRow, ref startingCol);
		_wholeScene.GetCellIndexByPosition(_destination, ref _destinationRow, ref _destinationCol);

		// 单位周边障碍记录
		CheckUnitNearbourBarrier(startingRow, startingCol);

		// 在同一个格子
		if (TryBuildPathAtTheSameCell(startingRow, startingCol)) {
			return;
		}

		// 直线寻路
		if (TryBuildPathByDirectLine(startingRow, startingCol)) {
			return;
		}

		// A*寻路
		BuildPathUseOriginAStarDirectly(startingRow, startingCol);
	}

	/// <summary>
	/// 起点检测赋值周围障碍数据
	/// </summary>
	private void CheckUnitNearbourBarrier(int startX, int startY) {
		if (_unit == null) {
			return;
		}
		// 清除数据
		_unit.ClearRecordBarriers();
		// This only runs when the start cell is an IgnorePathFinding cell. For each of the eight
		// neighbours given by SceneUtils.aroundInfo, a ray goes from the exact start point to that
		// neighbour's cell centre on the AirWall layer. A hit records the step from the start cell
		// to that neighbour as blocked for the unit.
		if (_wholeScene.IsIgnorePathFinding(startX, startY)) {
			Vector2 start = _starting;
			Vector2 dir = new Vector2();
			for (int i = 0; i < 8; i++) {
				int gridX = startX + SceneUtils.aroundInfo[i, 0];
				int gridY = startY + SceneUtils.aroundInfo[i, 1];
				// 周围可到达格子 检测空气墙阻挡
				if (_wholeScene.IsPositionReachable(gridX, gridY)) {
					float tx = 0f;
					float ty = 0f;
					// 格子中心坐标
					_wholeScene.GetCellPositionByIndex(gridX, gridY, out tx, out ty);
					dir.x = tx - _starting.x;
					dir.y = ty - _starting.y;
					// 距离
					float dist = dir.magnitude;
					// 单位向量
					dir.Normalize();
					int layerMask = 1 << LayerMask.NameToLayer("AirWall");
					var hit = Physics2D.Raycast(start, dir, dist, layerMask);
					//若碰撞到 
					if (hit.collider != null) {
						_unit.RecordBarrier(startX, startY, gridX, gridY);
					}
				}
			}
		} 
	}

	/// <summary>
	/// 起点检测赋值周围可行走数据
	/// </summary>
	private void CheckUnitNearbourWalkable(int startX, int startY) {
		if (_unit == null) {
			return;
		}
		// 清除数据
		_unit.ClearWalkables();
		// 不可穿透
		Ray ray = new Ray();
		Vector2 dir = new Vector2();
		Vector2 start = _starting;
		for (int i = 0; i < 8; i++) {
			int gridX = startX + SceneUtils.aroundInfo[i, 0];
			int gridY = startY + SceneUtils.aroundInfo[i, 1];
			// This is the reverse of CheckUnitNearbourBarrier. Every neighbour that is not a
			// barrier and whose ray to its centre hits no AirWall is recorded as walkable,
			// whatever the start cell's ignore status.
			if (!_wholeScene.IsBarrier(gridX, gridY)) {
				float tx = 0f;
				float ty = 0f;
				// 格子中心坐标
				_wholeScene.GetCellPositionByIndex(gridX, gridY, out tx, out ty);
				dir.x = tx - _starting.x;
				dir.y = ty - _starting.y;
				// 距离
				float dist = dir.magnitude;
				// 单位向量
				dir.Normalize();
				int layerMask = 1 << LayerMask.NameToLayer("AirWall");
				var hit = Physics2D.Raycast(start, dir, dist, layerMask);
				//若碰撞到
				if (hit.collider == null) {
					_unit.RecordWalkable(startX, startY, gridX, gridY);
				}
			}
		}
	}

	/// <summary>
	/// 直线无阻挡
	/// </summary>
	private bool HasPathByDirectLine(int startX, int startY) {
		if (!_wholeScene.IsPositionReachable(startX, startY)) {
			return false;
		}
		//若从起点到终点的直线距离只存在一个格子的距离，那么我们可以确定一定存在路径
		int rStart = startX - _destinationRow;
		int cStart = startY - _destinationCol;

		//因为寻找距离并不一定只会是一个格子的距离
		//那么这时候我们需要根据角度分别计算水平垂直的偏移量进行碰撞检测
		float spamCountVertical = 1;
		//格子的对角线
		float rowColumn = Mathf.Sqrt(cStart * cStart + rStart * rStart);

		// The value is exactly 1 only for orthogonal neighbours. Diagonal neighbours (√2) take the
		// raycast and the walk.
		if (rowColumn == 1) {
			return CanCellWalkThrough(startX, startY, _destinationRow, _destinationCol);
		} 
		
		// The exact points are raycast against air walls first, and the cell walk runs only if
		// that ray is clear.
		Vector2 start = _starting;
		Vector2 dir = _destination - _starting;
		// 距离
		float dist = dir.magnitude;
		// 单位向量
		dir.Normalize();
		int layerMask = 1 << LayerMask.NameToLayer("AirWall");
		var hit = Physics2D.Raycast(start, dir, dist, layerMask);
		//若碰撞到
		if (hit.collider != null) {
			return false;
		}

		int ri = 0;
		int ci = 0;
		float i = 0f;
		int numCloumn = _wholeScene.numCellsCol;
		int numRows = _wholeScene.numCellsRow;
		int startR = _destinationRow;
		int startC = _destinationCol;
		//否则我们需要检测横竖方向的碰撞
		for (i = 1; i < (rowColumn + spamCountVertical); i += spamCountVertical) {
			//角度
			float ang = i / rowColumn;
			//计算出水平垂直的距离偏移值
			ri = _destinationRow + Mathf.RoundToInt(rStart * ang);
			ci = _destinationCol + Mathf.RoundToInt(cStart * ang);
			//数据检测
			if (ri >= numRows || ri < 0 || ci >= numCloumn || ci < 0) {
				return false;
			}
			if (!CanCellWalkThroughWithoutIng(startR, startC, ri, ci) || _wholeScene.IsPositionBarrier(ri, ci)) {
				return false;
			}
			startR = ri;
			startC = ci;
		}
		return true;
	}

	/// <summary>
	/// 直线无阻挡
	/// </summary>
	private bool HasPathByDirectLineEx(int startX, int startY) {
		if (!_wholeScene.IsPositionReachable(startX, startY)) {
			return false;
		}
		//若从起点到终点的直线距离只存在一个格子的距离，那么我们可以确定一定存在路径
		int destX = _destinationRow - startX;
		int destY = _destinationCol - startY;

		//因为寻找距离并不一定只会是一个格子的距离
		//那么这时候我们需要根据角度分别计算水平垂直的偏移量进行碰撞检测
		float spamCountVertical = 1;
		//格子的对角线
		float rowColumn = Mathf.Sqrt(destY * destY + destX * destX);

		if (rowColumn == 1) {
			return CanCellWalkThrough(startX, startY, _destinationRow, _destinationCol);
		}

		if (startX != _destinationRow && startY != _destinationCol) {
			return false;
		}

		// 同一行
		if(startX == _destinationRow) {
			// destX is 0 here, so rowColumn equals |destY| and ny is +1 or -1.
			int ny = destY / (int)rowColumn;
			int nyNext = 0;
			for (int i = 0; i < rowColumn; i++) {
				nyNext = startY + (i + 1) * ny;
				if(_wholeScene.IsPositionBarrier(startX, nyNext)) {
					return false;
				}
			}
		}
		// 同一列
		if(startY == _destinationCol) {
			int nx = destX / (int)rowColumn;
			int nxNext = 0;
			for (int i = 0; i < rowColumn; i++) {
				nxNext = startX + (i + 1) * nx;
				if(_wholeScene.IsPositionBarrier(nxNext, startY)) {
					return false;
				}
			}
		}
		return true;
	}

	private bool HasPathByRay(int startX, int startY) {
		if (!_wholeScene.IsPositionReachable(startX, startY)) {
			return false;
		}
		//若从起点到终点的直线距离只存在一个格子的距离，那么我们可以确定一定存在路径
		int rStart = startX - _destinationRow;
		int cStart = startY - _destinationCol;

		//因为寻找距离并不一定只会是一个格子的距离
		//那么这时候我们需要根据角度分别计算水平垂直的偏移量进行碰撞检测
		float spamCountVertical = 1;
		//格子的对角线
		float rowColumn = Mathf.Sqrt(cStart * cStart + rStart * rStart);
		if (rowColumn < 1.5f) {
			return CanCellWalkThrough(startX, startY, _destinationRow, _destinationCol);
		}
		
		int ri = 0;
		int ci = 0;
		float i = 0f;
		int numCloumn = _wholeScene.numCellsCol;
		int numRows = _wholeScene.numCellsRow;
		int startR = _destinationRow;
		int startC = _destinationCol;
		//否则我们需要检测横竖方向的碰撞
		for (i = 1; i < (rowColumn + spamCountVertical); i += spamCountVertical) {
			//角度
			float ang = i / rowColumn;
			//计算出水平垂直的距离偏移值
			ri = _destinationRow + Mathf.RoundToInt(rStart * ang);
			ci = _destinationCol + Mathf.RoundToInt(cStart * ang);
			//数据检测
			if (ri >= numRows || ri < 0 || ci >= numCloumn || ci < 0) {
				return false;
			}
			if (!CanCellWalkThroughWithoutIng(startR, startC, ri, ci) || !_wholeScene.IsPositionReachable(ri, ci)) {
				return false;
			}
			startR = ri;
			startC = ci;
		}
		return true;
	}

	/// <summary>
	/// 能否直线通过，int类型索引
	/// </summary>
	protected bool CanCellWalkThrough(int startRow, int startCol, int endRow, int endCol) {
		if (startRow == endRow && startCol == endCol) {
			return true;
		}
		// The scene's own walk-through answer is taken first. Otherwise a straight step needs only
		// the end cell free. A diagonal step also needs both corner cells (endRow,startCol) and
		// (startRow,endCol) free, so the step cannot cut a blocked corner.
		if (_wholeScene.IsCellWalkThrough(startRow, startCol, endRow, endCol)) {
			return true;
		}
		int absRow = endRow - startRow;
		int absCol = endCol - startCol;
		//在同一行直线
		if (absRow == 0 || absCol == 0) {
			return !_wholeScene.IsBarrier(endRow, endCol);
		}

		return !_wholeScene.IsBarrier(endRow, endCol) && !_wholeScene.IsBarrier(endRow, startCol) && !_wholeScene.IsBarrier(startRow, endCol);
	}

	/// <summary>
	/// 能否直线通过，int类型索引 + IgnorePathFinding
	/// </summary>
	protected bool CanCellWalkThroughWithoutIng(int startRow, int startCol, int endRow, int endCol) {
		if (startRow == endRow && startCol == endCol) {
			return true;
		}
		// This applies the same rule as CanCellWalkThrough, but tests cells with
		// IsPositionBarrier.
		if (_wholeScene.IsCellWalkThrough(startRow, startCol, endRow, endCol)) {
			return true;
		}
		int absRow = endRow - startRow;
		int absCol = endCol - startCol;
		//在同一行直线
		if (absRow == 0 || absCol == 0) {
			return !_wholeScene.IsPositionBarrier(endRow, endCol);
		}

		return !_wholeScene.IsPositionBarrier(endRow, endCol) && !_wholeScene.IsPositionBarrier(endRow, startCol) && !_wholeScene.IsPositionBarrier(startRow, endCol);
	}

	#region 处理路径存在区域
	/// <summary>
	/// 处理特殊路径存在区域
	/// </summary>
	private void HandlePathZones() {
		List<ScenePathRect> pathRects = _wholeScene.GetPathRects();
		if (pathRects == null || pathRects.Count <= 0) {
			return;
		}

		// Each path point is tagged with the id of the path rect that contains it, with the
		// previous point's id preferred where rects overlap. The start point is then put in front,
		// and any point whose neighbours on both sides carry the same non-zero id is dropped. As a
		// result, only the entry and exit points of each zone remain.
		int numOfPathResult = _pathResult.Length;
		List<int> rectsOfPathIndex = null;
		for (int i = 0; i < numOfPathResult; i++) {
			UnitPathNode node = _pathResult.GetPathPoint(i);
			// The tag list is created lazily at the first tagged point and padded with zeros. Once
			// it exists, it holds exactly i entries at the top of each step, so index i - 1 is
			// always valid.
			int preSpecId = rectsOfPathIndex == null ? 0 : rectsOfPathIndex[i - 1];
			int specId = GetPathRect(pathRects, node.x, node.y, preSpecId);
			if (specId != 0) {
				if (rectsOfPathIndex == null) {
					rectsOfPathIndex = new List<int>();
				}
				while (rectsOfPathIndex.Count < i) {
					rectsOfPathIndex.Add(0);
				}
				rectsOfPathIndex.Add(specId);
			} else {
				if (rectsOfPathIndex != null) {
					rectsOfPathIndex.Add(0);
				}
			}
		}

		if (rectsOfPathIndex != null) {
			List<UnitPathNode> oldPaths = new List<UnitPathNode>(_pathResult.GetPoints());
			// The pooled start node sits at index 0. Its predecessor id is 0 and its own tag
			// cannot be 0 in this branch, so it is always kept. It is returned to the pool by the
			// Remove(0) at the end.
			UnitPathNode startNode = Singleton<ObjectPool<UnitPathNode>>.Instance.GetObject();
			startNode.x = _starting.x;
			startNode.y = _starting.y;
			int startSpecId = GetPathRect(pathRects, startNode.x, startNode.y, rectsOfPathIndex[0]);
			rectsOfPathIndex.Insert(0, startSpecId);
			oldPaths.Insert(0, startNode);

			// The list is emptied directly rather than through UnitPath.Clear, so the nodes are
			// not pooled. oldPaths still holds all of them, and each is re-added or disposed
			// below.
			_pathResult.GetPoints().Clear();
			int lastIndex = oldPaths.Count - 1;
			for (int i = 0; i <= lastIndex; i++) {
				// 有特殊区域
				if (rectsOfPathIndex[i] != 0) {
					// 取出上一个和下一个的区域Id
					int preIndex = i - 1;
					int nextIndex = i + 1;
					int preId = 0;
					int nextId = 0;
					if (preIndex >= 0) {
						preId = rectsOfPathIndex[preIndex];
					}
					if (nextIndex <= lastIndex) {
						nextId = rectsOfPathIndex[nextIndex];
					}
					// 前一个和后一个ID都相同, 那么自己可以从路径上删除了
					if (rectsOfPathIndex[i] == preId && rectsOfPathIndex[i] == nextId) {
						// Example: tags [start A, p1 A, p2 A, p3 0] keep start, drop p1, and keep
						// p2 and p3. Once the start is removed, the path becomes p2, p3.
						Singleton<ObjectPool<UnitPathNode>>.Instance.DisposeObject(oldPaths[i]);
					} else {
						_pathResult.Add(oldPaths[i]);
					}
				} else {
					_pathResult.Add(oldPaths[i]);
				}
			}

			if (_pathResult.GetPathPoint(0) != null) {
				_pathResult.Remove(0);
			}
		}
	}
	

	/// <summary>
	/// 取得坐标点特定区域Id,没有返回0
	/// </summary>
	/// <param name="pathRects">区域列表</param>
	/// <param name="x">X</param>
	/// <param name="y">Y</param>
	/// <param name="specId">优先查找id，若没有方位到其它矩形范围</param>
	/// <returns></returns>
	private int GetPathRect(List<ScenePathRect> pathRects, float x, float y, int specId) {
		// This returns the first containing rect whose id equals specId, or the first containing
		// rect at all when specId is 0. Otherwise it returns the id of the last containing rect,
		// or 0 if no rect contains the point.
		int targetId = 0;
		for (int i = 0; i < pathRects.Count; i++) {
			if (pathRects[i].IsInRange(x, y)) {
				if (specId == 0 || specId == pathRects[i].id) {
					return pathRects[i].id;
				} else {
					targetId = pathRects[i].id;
				}
			}
		}
		return targetId;
	}
	#endregion
	/// <summary>
	/// 添加终点
	/// </summary>
	/// <param name="direct">是否强行赋值终点</param>
	private void AddDestination(bool direct = false) {
		// 特殊区域处理
		HandlePathZones();

		// When the destination cell is a barrier, nothing is appended and the path ends at the
		// last search point. For the same-cell and straight-line builders, _pathResult is empty
		// here, so the path becomes just the destination.
		if (!_wholeScene.IsBarrier(_destinationRow, _destinationCol)) {
			//取出最后一个
			int lastindex = _pathResult.Length - 1;
			// The overshoot check needs at least two points. preStartPoint becomes the
			// second-to-last point.
			if(lastindex > 0) {
				Vector2 preStartPoint = _starting;
				if (lastindex > 0) {
					float px, py;
					_pathResult.GetPathPoint(lastindex - 1, out px, out py);
					preStartPoint.x = px;
					preStartPoint.y = py;
				}
				float x, y;
				_pathResult.GetPathPoint(lastindex, out x, out y);
				Vector2 lastPath = new Vector2(x, y);
				if (Vector2.Distance(lastPath, _destination) <= 0.001f) {
					return;
				}
				// 如果老点大于新点
				// 删除最后一个点
				if (Vector2.SqrMagnitude(lastPath - preStartPoint) > Vector2.SqrMagnitude(_destination - preStartPoint)) {
					_pathResult.Remove(lastindex);
				}
			}
			//数据重新检测，防止格子中心点和实际终点位置距离过大 导致角色动画闪动一下
			Vector2 destPos = _wholeScene.GetCellPositionByIndex(_destinationRow, _destinationCol);
			int ri = 0;
			int ci = 0;
			_wholeScene.GetCellIndexByPosition(destPos, ref ri, ref ci);
			Vector2 point = _wholeScene.GetCellPositionByIndex(ri, ci);
			// The exact _destination is appended as the end point.
			_pathResult.Add(_destination.x, _destination.y);
		}
	}

	/// <summary>
	/// 尝试构建同一个格子间的路径
	/// </summary>
	private bool TryBuildPathAtTheSameCell(int startX, int startY) {
		//在同一个格子内，直接将终点返回
		if (startX == _destinationRow && startY == _destinationCol && _wholeScene.IsPositionReachable(_destinationRow, _destinationCol)) {
			AddDestination(true);
			isCompelete = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 尝试直线构建路径
	/// </summary>
	private bool TryBuildPathByDirectLine(int startX, int startY) {
		float dist = Vector2.Distance(_starting, _destination);
		// DirectLinePathDist is measured between the exact points in world units. It is static, so
		// one change affects every agent.
		if (dist <= DirectLinePathDist && _wholeScene.IsPositionReachable(_destinationRow, _destinationCol) && HasPathByDirectLineEx(startX, startY)) {
			AddDestination(true);
			isCompelete = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 直接用原A*算法进行寻路
	/// </summary>
	private bool BuildPathUseOriginAStarDirectly(int startX, int startY) {
		// 开始A*寻路
		AStarPathResult result = _wholeScene.FindPath(startX, startY, _destinationRow, _destinationCol);
		// If the first search yields nothing, the walkable neighbours of the start are recorded
		// for the unit and the search is retried once. Those records are cleared again afterwards.
		if (result == null || result.Length == 0) {
			CheckUnitNearbourWalkable(startX, startY);
			result = _wholeScene.FindPath(startX, startY, _destinationRow, _destinationCol);
			if (_unit != null) {
				_unit.ClearWalkables();
			}
		}
		int numPathPoints = 0;
		if (result != null) {
			numPathPoints = result.Length;
		}
		// The destination is appended only when the search produced points. isCompelete is set
		// even on failure, so a failed search returns an empty path and is not retried until the
		// next SetPath.
		_wholeScene.GetPath(result, _pathResult);
		isCompelete = true;
		if (numPathPoints > 0) {
			AddDestination(false);
		}
		return true;
	}
}
