/*
 * Static helpers for building scene asset paths, testing rectangles and working with powers of
 * four.
 */
using UnityEngine;

public static class SceneUtils
{
	/// <summary>
	/// Eight neighbour offsets, with the four edge neighbours first and the four diagonals after
	/// them.
	/// </summary>
	public static int[,] aroundInfo = new int[,] {
		{-1, 0},
		{1, 0},
		{0, 1},
		{0, -1},
		{1, 1},
		{-1, 1},
		{-1, -1},
		{1, -1}
	};
	
	public static string DefaultElementPrefab = "scene/elements/prefabs/com_elements_model_p.prefab";
	public static string[] DefaultAirWallPrefab = {
		"scene/elements/prefabs/scene_air_wall_p.prefab",
		"scene/elements/prefabs/scene_air_wall_circle_p.prefab"
	};
	public static string DefaultDepthAreaPrefab = "scene/misc/prefabs/depth_area.prefab";
	
	public static string SceneMapTextureSuffix = "png";
	public static string ExportRoor = "GameAssets/";
	public static string ExportPath = "scene/configs/";
	
	public static string GetTextureName(int row, int col)
	{
		return "tile_"+row+"_"+col+"."+SceneMapTextureSuffix;
	}
	
	public static string GetTilePrefabsName(int row, int col)
	{
		return "tile_"+row+"_"+col+ "_p.prefab";
	}
	
	public static string GetTilePrefabsRelativeGameAssetPath(string sceneName, int row, int col)
	{
		return ExportPath + sceneName + "/tiles/" + GetTilePrefabsName(row, col);
	}
	
	public static string GetTmxPrefabsRelativeGameAssetPath(string sceneName)
	{
		return "scene/configs/" + sceneName + "/" + sceneName + ".prefab";
	}
	
	public static string GetMaskPrefabAssetPath()
	{
		return "scene/tiledmap/mask.prefab";
	}
	
	/// <summary>
	/// Touching edges count as intersecting, since only a strict gap returns false.
	/// </summary>
	public static bool IsIntersect(this Rect rect, Rect compareTo)
	{
		Vector2 p1 = rect.min;
		Vector2 p2 = rect.max;
		Vector2 p3 = compareTo.min;
		Vector2 p4 = compareTo.max;
		
		if (p2.x < p3.x || p2.y < p3.y || p4.x < p1.x || p4.y < p1.y)
		{
			return false;
		}
		
		return true;
	}

	public static bool IsContains(this Rect rect, Rect compareTo)
	{
		Vector2 p1 = rect.min;
		Vector2 p2 = rect.max;
		Vector2 p3 = compareTo.min;
		Vector2 p4 = compareTo.max;
		
		// The test is inclusive on all sides, so a rect contains itself.
		if (p1.x <= p3.x && p1.y <= p3.y && p4.x <= p2.x && p4.y <= p2.y)
		{
			return true;
		}
		
		return false;
	}
	
	public static bool IsContains(this Rect rect, Vector2 pos)
	{
		Vector2 p1 = rect.min;
		Vector2 p2 = rect.max;
		
		// Half-open: the min edges are inside and the max edges are not.
		if (p1.x <= pos.x && pos.x < p2.x && p1.y <= pos.y && pos.y < p2.y)
		{
			return true;
		}
		
		return false;
	}
	
	public static bool IsPowOf4(int num)
	{
		// A power of two has a single set bit, and the mask keeps only even bit positions, so 16
		// (bit 4) passes and 8 (bit 3) fails.
		if ((num & (num - 1)) != 0)
		{
			return false;
		}
		return (num & 0x55555555) != 0;
	}
	
	public static int GetNearestPowOf4(int num)
	{
		if (num == 1)
		{
			return 0;
		}
		
		int ret = 0;
		
		// Shifts right two bits while the value is above 4; 20 becomes 5 and then 1, so the result
		// is 2.
		while (num > 4)
		{
			num >>= 2;
			ret++;
		}
		
		return ret;
	}
	
	public static int GetNearestCeilToPowOf4(int num)
	{
		if (IsPowOf4(num))
		{
			return num;
		}
		
		// For 20, GetNearestPowOf4 gives 2, so ceil is 4 to the third power, which is 64; a power
		// of four returns itself.
		int pow = GetNearestPowOf4(num);
		int ceil = (int)Mathf.Pow(4, pow+1);
		if (ceil < num)
		{
			ceil *= 4;
		}
		return ceil;
	}
	
	public static bool IsElementTexture(string assetPath)
	{
		// Any path that does not end in .prefab is treated as a texture.
		return !assetPath.EndsWith(".prefab");
	}
}
