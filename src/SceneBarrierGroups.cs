using System.Collections.Generic;

/// <summary>
/// 空气墙Group数据
/// </summary>
public class SceneBarrierGroups {
	/// <summary>
	/// Group的Id
	/// </summary>
	public int groupId = 0;
	/// <summary>
	/// 阻挡格子
	/// key=行 value = key=列
	/// </summary>
	private Dictionary<int, Dictionary<int, bool>> _cells;
	/// <summary>
	/// 可穿透格子
	/// key = 行 value = key = 列
	/// </summary>
	private Dictionary<int, Dictionary<int, bool>> _cellsIngore;
	/// <summary>
	/// 空气墙数据
	/// </summary>
	private List<SceneAirWall> _airWallDatas;
	/// <summary>
	/// 是否触发
	/// </summary>
	private bool _isTriggered = false;

	public SceneBarrierGroups() {
	}

	/// <summary>
	/// 空气墙数据
	/// </summary>
	public List<SceneAirWall> AirWallDatas {
		get { return _airWallDatas; }
	}

	/// <summary>
	/// 添加空气墙
	/// </summary>
	public void AddAirWall(SceneAirWall airWall) {
		if (_airWallDatas == null) {
			_airWallDatas = new List<SceneAirWall>();
		}
		_airWallDatas.Add(airWall);
	}

	/// <summary>
	/// 添加格子
	/// </summary>
	public void AddCell(int row, int col) {
		if (_cells == null) {
			_cells = new Dictionary<int, Dictionary<int, bool>>();
		}
		Dictionary<int, bool> item = null;
		if (!_cells.TryGetValue(row, out item)) {
			item = new Dictionary<int, bool>();
			_cells.Add(row, item);
		}
		// The indexer is used instead of Add, so adding the same cell twice does not throw.
		item[col] = true;
	}
	
	/// <summary>
	/// 是否触发
	/// </summary>
	public void Trigger(bool trigger) {
		_isTriggered = trigger;
	}

	/// <summary>
	/// 是否阻挡
	/// </summary>
	public bool IsBarrier(int row, int col) {
		// Until Trigger(true), the group reports no barriers, even for cells already added.
		if (!_isTriggered) {
			return false;
		}
		if (_cells == null) {
			return false;
		}
		Dictionary<int, bool> item = null;
		if (!_cells.TryGetValue(row, out item)) {
			return false;
		}
		return item.ContainsKey(col);
	}
	
	/// <summary>
	/// 添加可穿透格子
	/// </summary>
	public void AddCellIngore(int row, int col) {
		if (_cellsIngore == null) {
			_cellsIngore = new Dictionary<int, Dictionary<int, bool>>();
		}
		Dictionary<int, bool> item = null;
		if (!_cellsIngore.TryGetValue(row, out item)) {
			item = new Dictionary<int, bool>();
			_cellsIngore.Add(row, item);
		}
		item[col] = true;
	}
	
	/// <summary>
	/// 是否是可穿透格子
	/// </summary>
	public bool IsIngoreCell(int row, int col) {
		// Pass-through cells also apply only while the group is triggered.
		if (!_isTriggered) {
			return false;
		}
		if (_cellsIngore == null) {
			return false;
		}
		Dictionary<int, bool> item = null;
		if (!_cellsIngore.TryGetValue(row, out item)) {
			return false;
		}
		return item.ContainsKey(col);
	}
}
