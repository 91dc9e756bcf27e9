/*
 * Exposes the static GeometryUtil helpers to Lua scripts through tolua bindings. Register builds a
 * Lua table named GeometryUtil whose entries point at the private wrappers below, and each wrapper
 * runs when Lua calls its entry. A wrapper checks its argument count and reads arguments from the
 * Lua stack by 1-based index, converting them to Unity types. It then calls the matching
 * GeometryUtil method, pushes the results back and returns how many values it pushed. Every
 * wrapper catches exceptions and turns them into Lua errors, so none lets an exception reach the
 * native caller.
 */
using System;
using LuaInterface;
using UnityEngine;
using Framework;

public class Framework_GeometryUtilWrap
{
	/// <summary>
	/// Must run against a LuaState before scripts use GeometryUtil. The 24 strings registered here
	/// are the names Lua sees, so renaming one changes the script API even if the C# method keeps
	/// its name.
	/// </summary>
	public static void Register(LuaState L)
	{
		// BeginStaticLibs and EndStaticLibs bracket the registrations, and each RegFunction
		// between them lands in the GeometryUtil table, so new entries belong above EndStaticLibs.
		L.BeginStaticLibs("GeometryUtil");
		L.RegFunction("IsFloatEqual", Framework_GeometryUtilWrap.IsFloatEqual);
		L.RegFunction("IsPosEqual", Framework_GeometryUtilWrap.IsPosEqual);
		L.RegFunction("SubstractAngle", Framework_GeometryUtilWrap.SubstractAngle);
		L.RegFunction("AddAngle", Framework_GeometryUtilWrap.AddAngle);
		L.RegFunction("GetSurfaceNormalVec", Framework_GeometryUtilWrap.GetSurfaceNormalVec);
		L.RegFunction("CalculateAngleOfXAxis", Framework_GeometryUtilWrap.CalculateAngleOfXAxis);
		L.RegFunction("GetViewHeight", Framework_GeometryUtilWrap.GetViewHeight);
		L.RegFunction("GetViewWith", Framework_GeometryUtilWrap.GetViewWith);
		L.RegFunction("ChangeVector2", Framework_GeometryUtilWrap.ChangeVector2);
		L.RegFunction("ChangeVector3", Framework_GeometryUtilWrap.ChangeVector3);
		L.RegFunction("ScreenTo3DWorldPoint", Framework_GeometryUtilWrap.ScreenTo3DWorldPoint);
		L.RegFunction("WorldTo2DCameraPoint", Framework_GeometryUtilWrap.WorldTo2DCameraPoint);
		L.RegFunction("GetWidth", Framework_GeometryUtilWrap.GetWidth);
		L.RegFunction("GetHeight", Framework_GeometryUtilWrap.GetHeight);
		L.RegFunction("GetSize", Framework_GeometryUtilWrap.GetSize);
		L.RegFunction("SetWidth", Framework_GeometryUtilWrap.SetWidth);
		L.RegFunction("SetHeight", Framework_GeometryUtilWrap.SetHeight);
		L.RegFunction("SetSize", Framework_GeometryUtilWrap.SetSize);
		L.RegFunction("SetAnchorPosX", Framework_GeometryUtilWrap.SetAnchorPosX);
		L.RegFunction("SetAnchorPosY", Framework_GeometryUtilWrap.SetAnchorPosY);
		L.RegFunction("RectContainsScreenPoint", Framework_GeometryUtilWrap.RectContainsScreenPoint);
		L.RegFunction("LocalToCanvasPos", Framework_GeometryUtilWrap.LocalToCanvasPos);
		L.RegFunction("LocalToScreenPos", Framework_GeometryUtilWrap.LocalToScreenPos);
		L.RegFunction("ScreenToLocalPos", Framework_GeometryUtilWrap.ScreenToLocalPos);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks the method as a callback invoked from native Lua code, which
	/// ahead-of-time compiled builds need in order to marshal a static delegate; every wrapper here
	/// carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsFloatEqual(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount raises a Lua error unless exactly two values are on the stack, so
			// IsFloatEqual(a) or IsFloatEqual(a, b, c) fails before any conversion.
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber returns a double and raises a Lua error when the slot is not a
			// number. The cast narrows it to float, so a Lua value such as 0.1 reaches
			// GeometryUtil as the nearest float, not the exact double.
			float a = (float)LuaDLL.luaL_checknumber(L, 1);
			float b = (float)LuaDLL.luaL_checknumber(L, 2);
			bool b2 = GeometryUtil.IsFloatEqual(a, b);
			LuaDLL.lua_pushboolean(L, b2);
			// The return value tells Lua how many results sit on top of the stack; here it is one
			// boolean.
			result = 1;
		}
		catch (Exception e)
		{
			// toluaL_exception converts the C# exception into a Lua error, and its return value is
			// passed back as the result count.
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsPosEqual(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Vector3 a = ToLua.ToVector3(L, 1);
			Vector3 b = ToLua.ToVector3(L, 2);
			bool b2 = GeometryUtil.IsPosEqual(a, b);
			LuaDLL.lua_pushboolean(L, b2);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SubstractAngle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			float a = (float)LuaDLL.luaL_checknumber(L, 1);
			float b = (float)LuaDLL.luaL_checknumber(L, 2);
			float num = GeometryUtil.SubstractAngle(a, b);
			// Widening the float to double for the push is exact, so Lua receives exactly the
			// float GeometryUtil computed, with float precision.
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddAngle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			float a = (float)LuaDLL.luaL_checknumber(L, 1);
			float b = (float)LuaDLL.luaL_checknumber(L, 2);
			float num = GeometryUtil.AddAngle(a, b);
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSurfaceNormalVec(IntPtr L)
	{
		int result;
		try
		{
			// The argument count replaces CheckArgsCount here because it picks between the two
			// GetSurfaceNormalVec overloads: one argument or three.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				// With one argument, the value is read as an array of Vector3, so three points
				// arrive as a three-element array.
				Vector3[] array = ToLua.CheckStructArray<Vector3>(L, 1);
				Vector3 surfaceNormalVec = GeometryUtil.GetSurfaceNormalVec(array);
				ToLua.Push(L, surfaceNormalVec);
				result = 1;
				return result;
			}
			else if (num == 3)
			{
				// With three arguments, each is read as a separate point and the three-point
				// overload is used.
				Vector3 a = ToLua.ToVector3(L, 1);
				Vector3 b = ToLua.ToVector3(L, 2);
				Vector3 c = ToLua.ToVector3(L, 3);
				Vector3 surfaceNormalVec2 = GeometryUtil.GetSurfaceNormalVec(a, b, c);
				ToLua.Push(L, surfaceNormalVec2);
				result = 1;
				return result;
			}
			// Any other count, such as zero or two arguments, reaches here and raises a Lua error
			// naming the method.
			result = LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.GeometryUtil.GetSurfaceNormalVec");
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CalculateAngleOfXAxis(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Vector3 a = ToLua.ToVector3(L, 1);
			Vector3 b = ToLua.ToVector3(L, 2);
			float num = GeometryUtil.CalculateAngleOfXAxis(a, b);
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetViewHeight(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			float a = (float)LuaDLL.luaL_checknumber(L, 1);
			// CheckObject checks the second argument against the Camera type before the cast, so a
			// wrong type surfaces as a Lua argument error.
			Camera cam = (Camera)ToLua.CheckObject(L, 2, typeof(Camera));
			float num = GeometryUtil.GetViewHeight(a, cam);
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetViewWith(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			float a = (float)LuaDLL.luaL_checknumber(L, 1);
			Camera cam = (Camera)ToLua.CheckObject(L, 2, typeof(Camera));
			float num = GeometryUtil.GetViewWith(a, cam);
			LuaDLL.lua_pushnumber(L, (double)num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeVector2(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Vector2 a = ToLua.ToVector2(L, 1);
			// The int cast truncates toward zero, so a Lua value of 1.9 arrives as 1 and -0.5 as
			// 0. The third argument is passed along as a float.
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			float num2 = (float)LuaDLL.luaL_checknumber(L, 3);
			Vector2 v = GeometryUtil.ChangeVector2(a, num, num2);
			ToLua.Push(L, v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeVector3(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Vector3 a = ToLua.ToVector3(L, 1);
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			// The integer argument is truncated the same way as in ChangeVector2; only the vector
			// type differs.
			float num2 = (float)LuaDLL.luaL_checknumber(L, 3);
			Vector3 v = GeometryUtil.ChangeVector3(a, num, num2);
			ToLua.Push(L, v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ScreenTo3DWorldPoint(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// Arguments are read in this order: a screen position as Vector2, a Camera, then a
			// Vector3 passed as the third GeometryUtil argument.
			Vector2 a = ToLua.ToVector2(L, 1);
			Camera cam = (Camera)ToLua.CheckObject(L, 2, typeof(Camera));
			Vector3 a2 = ToLua.ToVector3(L, 3);
			Vector3 v = GeometryUtil.ScreenTo3DWorldPoint(a, cam, a2);
			ToLua.Push(L, v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WorldTo2DCameraPoint(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 6);
			Vector3 a = ToLua.ToVector3(L, 1);
			Camera cam = (Camera)ToLua.CheckObject(L, 2, typeof(Camera));
			RectTransform view = (RectTransform)ToLua.CheckObject(L, 3, typeof(RectTransform));
			Camera canvasCamera = (Camera)ToLua.CheckObject(L, 4, typeof(Camera));
			Vector3 a2 = ToLua.ToVector3(L, 5);
			Vector3 vector;
			// The out parameter becomes a second Lua return value. Lua receives the boolean first
			// and the vector second, as in local ok, pos = GeometryUtil.WorldTo2DCameraPoint(...).
			bool b = GeometryUtil.WorldTo2DCameraPoint(a, cam, view, canvasCamera, a2, out vector);
			LuaDLL.lua_pushboolean(L, b);
			ToLua.Push(L, vector);
			// Two values were pushed, so the result count is 2. It has to match the number of
			// pushes, or Lua reads the wrong stack slots.
			result = 2;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetWidth(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RectTransform rectTransform = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			float width = GeometryUtil.GetWidth(rectTransform);
			LuaDLL.lua_pushnumber(L, (double)width);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetHeight(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RectTransform rectTransform = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			float height = GeometryUtil.GetHeight(rectTransform);
			LuaDLL.lua_pushnumber(L, (double)height);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSize(IntPtr L)
	{
		int result;
		try
		{
			// As with GetSurfaceNormalVec, the argument count selects the overload. One argument
			// returns a Vector2 and two return a single float.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				RectTransform rectTransform = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
				Vector2 size = GeometryUtil.GetSize(rectTransform);
				ToLua.Push(L, size);
				result = 1;
				return result;
			}
			else if (num == 2)
			{
				RectTransform rectTransform2 = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
				// The second argument is truncated to int before it is passed to GetSize, so 0.7
				// becomes 0.
				int num2 = (int)LuaDLL.luaL_checknumber(L, 2);
				float size2 = GeometryUtil.GetSize(rectTransform2, num2);
				LuaDLL.lua_pushnumber(L, (double)size2);
				result = 1;
				return result;
			}
			// Zero, three or more arguments end here with a Lua error.
			result = LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.GeometryUtil.GetSize");
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetWidth(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RectTransform rt = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			float num = (float)LuaDLL.luaL_checknumber(L, 2);
			GeometryUtil.SetWidth(rt, num);
			// Setters push nothing, so the Lua call returns no values. The effect is the change
			// made to the RectTransform that was passed in.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetHeight(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RectTransform rt = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			float num = (float)LuaDLL.luaL_checknumber(L, 2);
			GeometryUtil.SetHeight(rt, num);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSize(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			RectTransform rt = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			// As with GetSize, the middle argument is truncated to int, while the float in slot 3
			// is passed on as read.
			int num = (int)LuaDLL.luaL_checknumber(L, 2);
			float num2 = (float)LuaDLL.luaL_checknumber(L, 3);
			GeometryUtil.SetSize(rt, num, num2);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAnchorPosX(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RectTransform rt = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			GeometryUtil.SetAnchorPosX(rt, x);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAnchorPosY(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RectTransform rt = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			float y = (float)LuaDLL.luaL_checknumber(L, 2);
			GeometryUtil.SetAnchorPosY(rt, y);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RectContainsScreenPoint(IntPtr L)
	{
		int result;
		try
		{
			// Exactly four values are required. They are read by index as a Vector3 screen
			// position, then a Canvas, a RectTransform and a Camera.
			ToLua.CheckArgsCount(L, 4);
			Vector3 inScreenPos = ToLua.ToVector3(L, 1);
			Canvas inCanvas = (Canvas)ToLua.CheckObject(L, 2, typeof(Canvas));
			RectTransform inRect = (RectTransform)ToLua.CheckObject(L, 3, typeof(RectTransform));
			Camera inCamera = (Camera)ToLua.CheckObject(L, 4, typeof(Camera));
			bool b = GeometryUtil.RectContainsScreenPoint(inScreenPos, inCanvas, inRect, inCamera);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LocalToCanvasPos(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RectTransform uGUI = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			Canvas canvas = (Canvas)ToLua.CheckObject(L, 2, typeof(Canvas));
			// ToLua.Push converts the Vector2 result back into a Lua-side vector as the single
			// return value.
			Vector2 v = GeometryUtil.LocalToCanvasPos(uGUI, canvas);
			ToLua.Push(L, v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LocalToScreenPos(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RectTransform uGUI = (RectTransform)ToLua.CheckObject(L, 1, typeof(RectTransform));
			Canvas canvas = (Canvas)ToLua.CheckObject(L, 2, typeof(Canvas));
			Vector2 v = GeometryUtil.LocalToScreenPos(uGUI, canvas);
			ToLua.Push(L, v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ScreenToLocalPos(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// The argument order differs from LocalToScreenPos. The screen position comes first,
			// then the RectTransform and the Camera.
			Vector2 screenPos = ToLua.ToVector2(L, 1);
			RectTransform uGUI = (RectTransform)ToLua.CheckObject(L, 2, typeof(RectTransform));
			Camera cam = (Camera)ToLua.CheckObject(L, 3, typeof(Camera));
			// The result is pushed as one Vector2, so the Lua caller gets a single value.
			Vector2 v = GeometryUtil.ScreenToLocalPos(screenPos, uGUI, cam);
			ToLua.Push(L, v);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e);
		}
		return result;
	}
}
