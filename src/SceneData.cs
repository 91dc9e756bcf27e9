using Framework;
using System;
using UnityEngine;

/// <summary>
/// 场景数据
/// </summary>
[Serializable]
public class SceneData {
	public string sceneName;
	public float[] position; // [x y]
	public float[] size; // [x y]
	public int[] tiles;
	public float[] tileSize; // [x y]
	public SceneElementData[] elements;
	public SceneAirWall[] airWalls;
	public SceneDepthArea[] depthAreas;
	public int depth;
	public int zones;
	public float[] zoneSize; // [x y]
	public int[] cells;
	public float[] cellSize; // [x y]
	public Byte[] cellTypes;
	public float[] camRanges; // {left, right, bottom, top}
	public bool preloadAll = true;

	public SceneNpcData[] npcs;
	public SceneTransmitGroupData[] transmitGroup;
	public SceneTransmitPointData[] transmitPoint;
	public SceneTriggerData[] triggers;
	public SceneMstZoneData[] mstZones;
	public ScenePositionNodeData[] positionNodes;
	// 可穿透格子
	public SceneIngorePathFindingCell[] ignPdCells;

	/// <summary>
	/// 策划绘制的可走格子
	/// </summary>
	public SceneWalkableCell[] walkableCells;

	/// <summary>
	/// 动态空气墙
	/// </summary>
	public SceneDynGroup[] dynGroups;
	/// <summary>
	/// 路径区域
	/// </summary>
	public SceneDirPathZone[] pathZones;
}

/// <summary>
/// 路径区域
/// </summary>
[Serializable]
public class SceneDirPathZone {
	public float[] zone; 
	public SceneDirPathZone() {
		zone = new float[5];
	}
}

/// <summary>
/// 可穿透格子
/// </summary>
[Serializable]
public class SceneIngorePathFindingCell {
	/// <summary>
	/// 格子行
	/// </summary>
	public int row;
	/// <summary>
	/// 格子列
	/// </summary>
	public int col;
}

/// <summary>
/// 可行走格子
/// </summary>
[Serializable]
public class SceneWalkableCell {
	/// <summary>
	/// 当前格子
	/// </summary>
	public int fromRow;
	public int fromCol;
	/// <summary>
	/// 格子行 / 列
	/// </summary>
	public int[] cells;
}

/// <summary>
/// 动态空气墙
/// </summary>
[Serializable]
public class SceneDynGroup {
	/// <summary>
	/// groupid
	/// </summary>
	public int groupId = 0;
	/// <summary>
	/// 动态阻挡格子行 / 列
	/// </summary>
	public int[] cells;
	/// <summary>
	/// 空气墙
	/// </summary>
	public SceneDyncAirWall[] airWalls;
}

/// <summary>
/// 动态空气墙
/// </summary>
[Serializable]
public class SceneDyncAirWall {
	/// <summary>
	/// 空气墙
	/// </summary>
	public SceneAirWall airWall;
	/// <summary>
	/// 忽略检测格子 从阻挡到可穿透
	/// </summary>
	public int[] cellsIngore;
}

/// <summary>
/// 挂在物体上
/// </summary>
[Serializable]
public class SceneElementData {
	public string assetPath;
	public string name;
	public byte layer;
	public int zOrder;
	public float[] trans; // [tx ty tz qx qy qz qw sx sy sz]
	public bool move;
	public float moveSpeedX;
	public float moveSpeedY;
	public float center = 0.5f;

	public SceneElementData() {
		trans = new float[12];
	}
}

/// <summary>
/// 空气墙
/// </summary>
[Serializable]
public class SceneAirWall {
	public int type;
	public float[] trans; // Pos Size Rotate

	public SceneAirWall() {
		trans = new float[9];
	}
}

/// <summary>
/// 深度调整
/// </summary>
[Serializable]
public class SceneDepthArea {
	public int zOrder;
	public float[] area; // Pos Size Rotate
	public float[] line;
	public SceneDepthArea() {
		area = new float[9];
		line = new float[6];
	}
}

/// <summary>
/// NPC路点类型
/// </summary>
[Serializable]
public class SceneNpcPath {
	public float x;
	public float y;
	public float stayMin;
	public float stayMax;
}
/// <summary>
/// NPC场景数据
/// </summary>
[Serializable]
public class SceneNpcData {
	public int npcId;
	public string assetPath;
	public int func;
	public SceneNpcPath[] paths;
	public bool reverse;
	public float moveSpeed;
	public float[] trans; // [tx ty ty qx qy qz qw sx sy sz ex ey]
	public float center = 0.5f;

	public SceneNpcData() {
		trans = new float[13];
	}
}
[Serializable]
public class SceneTransmitGroupData {
	public int id;
	/// <summary>
	/// 坐标
	/// </summary>
	public float[] trans;//[px py sx sy rx ry rz rw]

	public SceneTransmitGroupData() {
		trans = new float[8];
	}
}
[Serializable]
public class SceneTransmitPointData {
	/// <summary>
	/// 下一次场景Id
	/// </summary>
	public int toSceneId;
	/// <summary>
	/// 坐标
	/// </summary>
	public float[] trans;	// [px py rx ry]
	
	public SceneTransmitPointData() {
		trans = new float[4];
	}
}

/// <summary>
/// 触发点
/// </summary>
[Serializable]
public class SceneTriggerData {
	public int triggerId;
	public float[] trans;// [px py sx sy]
	
	public SceneTriggerData() {
		trans = new float[4];
	}
}

/// <summary>
/// 随机区域
/// </summary>
[Serializable]
public class SceneMstZoneData {
	public  int zoneId;
	public float[] trans;
	public SceneMstZoneData() {
		trans = new float[4];
	}
}

/// <summary>
/// 预生成的坐标点
/// </summary>
[Serializable]
public class ScenePositionNodeData {
	public int id;
	public float[] trans;  //[px,py]
	public ScenePositionNodeData() {
		trans = new float[2];
	}
}

/// <summary>
/// 旋转后带区域矩阵
/// 坐标点方式绘制
/// </summary>
public class ScenePathRect {
	/// <summary>
	/// 区域ID
	/// </summary>
	public int id;
	/// <summary>
	/// 四个坐标
	/// </summary>
	private Vector2 leftBottom;
	private Vector2 rightBottom;
	private Vector2 rightTop;
	private Vector2 leftTop;

	public ScenePathRect() {
	}

	/// <summary>
	/// 计算旋转后4个坐标
	/// </summary>
	public void Calculate(Rect rect, float rot) {
		// The corners are built axis-aligned from rect.min and rect.max, then rotated.
		leftBottom = rect.min;
		rightTop = rect.max;
		leftTop = rect.min;
		rightBottom = rect.min;
		leftTop.y += rect.height;
		rightBottom.x += rect.width;
		// 旋转
		Vector2 middle = rect.center;
		// Each corner is rotated by rot degrees about the z axis around the rect centre.
		// Multiplying a Vector2 by the Quaternion widens it to Vector3, and the z component is
		// dropped on assignment.
		leftBottom = Quaternion.AngleAxis(rot, Vector3.forward) * (leftBottom - middle);
		rightBottom = Quaternion.AngleAxis(rot, Vector3.forward) * (rightBottom - middle);
		rightTop = Quaternion.AngleAxis(rot, Vector3.forward) * (rightTop - middle);
		leftTop = Quaternion.AngleAxis(rot, Vector3.forward) * (leftTop - middle);
		leftBottom = leftBottom + middle;
		rightBottom = rightBottom + middle;
		rightTop = rightTop + middle;
		leftTop = leftTop + middle;
	}

	/// <summary>
	/// 判断坐标点是否在范围内
	/// </summary>
	public bool IsInRange(float posX, float posY) {
		Vector2 p = new Vector2(posX, posY);
		// 上下
		int lBRTop = (int)GetPointLinePosRelation(leftBottom, rightBottom, p);
		int lTRTop = (int)GetPointLinePosRelation(leftTop, rightTop, p);
		if (lBRTop * lTRTop > 0) {
			return false;
		}
		// 左右
		int rBRTop = (int)GetPointLinePosRelation(rightBottom, rightTop, p);
		int lBLTop = (int)GetPointLinePosRelation(leftBottom, leftTop, p);
		if (rBRTop * lBLTop > 0) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// 相对位置枚举,1下 -1上 0线上
	/// </summary>
	private enum POINT_LINE_POS_RELATION_TYPE {
		POINT_LINE_POS_RELATION_TYPE_DOWN = 1,
		POINT_LINE_POS_RELATION_TYPE_UP = -1,
		POINT_LINE_POS_RELATION_TYPE_DIRECT = 0,
	}

	/// <summary>
	/// 点到直线的位置
	/// </summary>
	private POINT_LINE_POS_RELATION_TYPE GetPointLinePosRelation(Vector2 lineStart, Vector2 lineEnd, Vector2 pt) {
		// This is the sign of the 2D cross product of (lineEnd - lineStart) and (pt - lineStart).
		// For the edge (0,0)→(2,0) and the point (1,1): 1*2 - 0*1 = 2 > 0.
		float relation = (pt.y - lineStart.y) * (lineEnd.x - lineStart.x) - (lineEnd.y - lineStart.y) * (pt.x - lineStart.x);
		if (relation > 0) {
			return POINT_LINE_POS_RELATION_TYPE.POINT_LINE_POS_RELATION_TYPE_DOWN;
		} 
		if (relation < 0) {
			return POINT_LINE_POS_RELATION_TYPE.POINT_LINE_POS_RELATION_TYPE_UP;	
		} 
		return POINT_LINE_POS_RELATION_TYPE.POINT_LINE_POS_RELATION_TYPE_DIRECT;
	}
}
