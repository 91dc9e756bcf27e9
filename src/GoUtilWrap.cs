/// <summary>
/// Exposes the static GoUtil helpers to Lua scripts as a library table named "GoUtil", covering
/// image alpha, colliders, visibility, sorting orders, Spine animations, cameras, colours and
/// instantiation. Register binds each Lua-visible name to one private callback here and must run
/// against a LuaState before any script calls these functions. Each callback reads its arguments
/// from the Lua stack by position and checks their types, then forwards them to GoUtil. It pushes
/// any result back and returns how many values it pushed. Callbacks that accept several arities
/// read the stack size and choose the GoUtil overload by argument count. Any .NET exception is
/// turned into a Lua error instead of escaping into the native caller.
/// </summary>
public class GoUtilWrap
{
	/// <summary>
	/// The strings given to RegFunction are the names Lua scripts must use, spelled exactly as
	/// written, for example GoUtil.PlayUiSpienAnim. They can differ from the C# method without
	/// breaking anything, because only the delegate is bound.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction call between BeginStaticLibs and EndStaticLibs goes into the "GoUtil"
		// library. A new binding needs its own RegFunction line placed before EndStaticLibs.
		L.BeginStaticLibs("GoUtil");
		L.RegFunction("SetImageAlpha", SetImageAlpha);
		L.RegFunction("GetImageAlpha", GetImageAlpha);
		L.RegFunction("SetCollider", SetCollider);
		L.RegFunction("SetCastShadow", SetCastShadow);
		L.RegFunction("SetUIVisible", SetUIVisible);
		L.RegFunction("ForceRebuildLayoutImmediate", ForceRebuildLayoutImmediate);
		L.RegFunction("FindChildRecursively", FindChildRecursively);
		L.RegFunction("MirrorFlipCamera", MirrorFlipCamera);
		L.RegFunction("TryMirrorFlipCamera", TryMirrorFlipCamera);
		L.RegFunction("GetAllSpineAnimNames", GetAllSpineAnimNames);
		L.RegFunction("IsBoneExist", IsBoneExist);
		L.RegFunction("StartFollowBone", StartFollowBone);
		L.RegFunction("StopFollowBone", StopFollowBone);
		L.RegFunction("GetSpineAnimTime", GetSpineAnimTime);
		L.RegFunction("PlaySpineAnim", PlaySpineAnim);
		L.RegFunction("PlayUiSpienAnim", PlayUiSpienAnim);
		L.RegFunction("ComputeEffectLifeTime", ComputeEffectLifeTime);
		L.RegFunction("SetSortingOrder", SetSortingOrder);
		L.RegFunction("SetSortingOrderConstraint", SetSortingOrderConstraint);
		L.RegFunction("SetSortingOrderGreatZero", SetSortingOrderGreatZero);
		L.RegFunction("SetVisible", SetVisible);
		L.RegFunction("GetDelayActive", GetDelayActive);
		L.RegFunction("GetSortingOrder", GetSortingOrder);
		L.RegFunction("EnabledAMDelay", EnabledAMDelay);
		L.RegFunction("SetColorRGB", SetColorRGB);
		L.RegFunction("SetColorRGBA", SetColorRGBA);
		L.RegFunction("Angle", Angle);
		L.RegFunction("GetCameraCullingLayer", GetCameraCullingLayer);
		L.RegFunction("Instantiate", Instantiate);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks this static method as a callback that native Lua can invoke through the
	/// LuaCSFunction delegate type. Ahead-of-time builds need this marking on every callback, so
	/// new callbacks must carry it too.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetImageAlpha(System.IntPtr L)
	{
		try
		{
			// This fails with a Lua error unless exactly two values are on the stack, so a call
			// with an extra trailing argument is rejected rather than ignored.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Stack index 1 is the first Lua argument. A value that is not an Image raises a Lua
			// error before GoUtil is reached.
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Image>(L, 1);
			// luaL_checknumber yields a double, and the cast narrows it to float, so 0.1 from Lua
			// arrives as the nearest float value.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			GoUtil.SetImageAlpha(arg0, arg1);
			// Returning 0 tells Lua that no results were pushed, so the Lua call evaluates to
			// nothing.
			return 0;
		}
		catch (System.Exception e)
		{
			// toluaL_exception reports the caught exception to Lua as an error. Without this
			// catch, the exception would have to unwind through the native Lua frames that called
			// in.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetImageAlpha(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Image>(L, 1);
			float o = GoUtil.GetImageAlpha(arg0);
			// The float result widens back to a Lua number. Returning 1 must match the single
			// value pushed.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetCollider(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// This uses the non-generic CheckObject with an explicit type, as do all the
			// GameObject arguments below. A wrong type at position 1 raises a Lua error.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// Position 2 is read as a boolean and passed through unchanged as the on/off flag for
			// GoUtil.SetCollider.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			GoUtil.SetCollider(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetCastShadow(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// SetCastShadow is shaped like SetCollider: a GameObject and then a boolean, exactly
			// two arguments.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			GoUtil.SetCastShadow(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetUIVisible(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// SetUIVisible takes the same GameObject-plus-boolean pair. Only the GoUtil method it
			// forwards to differs.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			GoUtil.SetUIVisible(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ForceRebuildLayoutImmediate(System.IntPtr L)
	{
		try
		{
			// The layout rebuild takes one GameObject and returns nothing to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			GoUtil.ForceRebuildLayoutImmediate(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int FindChildRecursively(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// CheckString requires a string at position 2. The pair (GameObject, name) is
			// forwarded as is, and any matching happens inside GoUtil.FindChildRecursively.
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = GoUtil.FindChildRecursively(arg0, arg1);
			// PushSealed pushes the GameObject result as the one return value.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int MirrorFlipCamera(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed. The branches below choose the
			// overload by that count: MirrorFlipCamera(cam) takes the one-argument path, and
			// MirrorFlipCamera(cam, 3) takes the two-argument path.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.Camera arg0 = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				GoUtil.MirrorFlipCamera(arg0);
				return 0;
			}
			else if (count == 2)
			{
				UnityEngine.Camera arg0 = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				// Casting the double to int truncates toward zero, so 2.7 becomes 2 and -1.5
				// becomes -1.
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				GoUtil.MirrorFlipCamera(arg0, arg1);
				return 0;
			}
			else
			{
				// Any other count, such as 0 or 3 arguments, raises a Lua error with this message.
				// No overload is attempted.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: GoUtil.MirrorFlipCamera");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int TryMirrorFlipCamera(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// Unlike MirrorFlipCamera, this takes a GameObject rather than a Camera, and it
			// requires exactly two arguments.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			bool o = GoUtil.TryMirrorFlipCamera(arg0, arg1);
			// The boolean returned by GoUtil is handed back to Lua as its single result.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetAllSpineAnimNames(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The whole string array from GoUtil is pushed as one return value.
			string[] o = GoUtil.GetAllSpineAnimNames(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int IsBoneExist(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// The string at position 2 is the bone name, and GoUtil's boolean answer goes straight
			// back to Lua.
			bool o = GoUtil.IsBoneExist(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StartFollowBone(System.IntPtr L)
	{
		try
		{
			// Exactly three arguments are required: two GameObjects and then a bone-name string,
			// passed to GoUtil in the same order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			string arg2 = LuaInterface.ToLua.CheckString(L, 3);
			GoUtil.StartFollowBone(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int StopFollowBone(System.IntPtr L)
	{
		try
		{
			// StopFollowBone takes only one GameObject, unlike StartFollowBone.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			GoUtil.StopFollowBone(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSpineAnimTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			string arg1 = LuaInterface.ToLua.CheckString(L, 2);
			// The float from GoUtil.GetSpineAnimTime is returned to Lua as a number.
			float o = GoUtil.GetSpineAnimTime(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlaySpineAnim(System.IntPtr L)
	{
		try
		{
			// PlaySpineAnim accepts 3 to 6 arguments. Each extra trailing argument selects the
			// next longer GoUtil overload, and every shorter prefix keeps the same positions and
			// types. For example, PlaySpineAnim(go, "idle", true, false) has count 4 and reaches
			// the four-argument overload.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				// Position 3 must be read as a boolean in every branch, so Lua callers cannot skip
				// it to reach later arguments.
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				GoUtil.PlaySpineAnim(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				GoUtil.PlaySpineAnim(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				GoUtil.PlaySpineAnim(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				bool arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
				// Only the six-argument form adds a number. It is narrowed from double to float in
				// the same way as the other float arguments.
				float arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				GoUtil.PlaySpineAnim(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else
			{
				// Calls with 0, 1, 2 or more than 6 arguments end here with a Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: GoUtil.PlaySpineAnim");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayUiSpienAnim(System.IntPtr L)
	{
		try
		{
			// PlayUiSpienAnim takes either a GameObject and a name, or those two plus a boolean.
			// The count picks the matching GoUtil overload.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				GoUtil.PlayUiSpienAnim(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				string arg1 = LuaInterface.ToLua.CheckString(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				GoUtil.PlayUiSpienAnim(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// Any count other than 2 or 3 raises a Lua error here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: GoUtil.PlayUiSpienAnim");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ComputeEffectLifeTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The single GameObject is passed to GoUtil.ComputeEffectLifeTime, and its float
			// result is returned to Lua as a number.
			float o = GoUtil.ComputeEffectLifeTime(arg0);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSortingOrder(System.IntPtr L)
	{
		try
		{
			// With 2 arguments, the two-parameter GoUtil.SetSortingOrder runs. With 3, the
			// trailing boolean is read and passed to the three-parameter overload.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				// The order arrives as a Lua number and is truncated to int, so 10.9 becomes 10.
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				GoUtil.SetSortingOrder(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				GoUtil.SetSortingOrder(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: GoUtil.SetSortingOrder");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSortingOrderConstraint(System.IntPtr L)
	{
		try
		{
			// SetSortingOrderConstraint uses the same 2-or-3 argument scheme as SetSortingOrder: a
			// GameObject, an int order and an optional boolean.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				GoUtil.SetSortingOrderConstraint(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				GoUtil.SetSortingOrderConstraint(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: GoUtil.SetSortingOrderConstraint");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetSortingOrderGreatZero(System.IntPtr L)
	{
		try
		{
			// SetSortingOrderGreatZero follows the same 2-or-3 argument dispatch. Only the GoUtil
			// method it reaches differs.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				GoUtil.SetSortingOrderGreatZero(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				GoUtil.SetSortingOrderGreatZero(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: GoUtil.SetSortingOrderGreatZero");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetVisible(System.IntPtr L)
	{
		try
		{
			// SetVisible takes exactly a GameObject and a boolean, like SetUIVisible, but forwards
			// to GoUtil.SetVisible.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			GoUtil.SetVisible(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetDelayActive(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The AMDelayActive returned by GoUtil is pushed to Lua through the general Push
			// overload as the single result.
			AMDelayActive o = GoUtil.GetDelayActive(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSortingOrder(System.IntPtr L)
	{
		try
		{
			// GetSortingOrder takes one GameObject, optionally followed by a boolean. Both forms
			// return one integer.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				int o = GoUtil.GetSortingOrder(arg0);
				// lua_pushinteger hands Lua an integer value rather than a float number.
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				int o = GoUtil.GetSortingOrder(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: GoUtil.GetSortingOrder");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int EnabledAMDelay(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// EnabledAMDelay takes a single GameObject and pushes nothing back.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			GoUtil.EnabledAMDelay(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetColorRGB(System.IntPtr L)
	{
		try
		{
			// Five arguments are required: a GameObject, an int, then three floats, forwarded in
			// that order.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The int argument is truncated from the Lua number, so 1.9 becomes 1. The next three
			// values are only narrowed to float.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			GoUtil.SetColorRGB(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetColorRGBA(System.IntPtr L)
	{
		try
		{
			// SetColorRGBA matches SetColorRGB with one extra float at position 6, so exactly six
			// arguments are required.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			float arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			GoUtil.SetColorRGBA(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Angle(System.IntPtr L)
	{
		try
		{
			// Angle takes six plain numbers and no Unity object. All of them are narrowed to float
			// before GoUtil.Angle computes the result.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			float arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			float o = GoUtil.Angle(arg0, arg1, arg2, arg3, arg4, arg5);
			// The float returned by GoUtil.Angle is the only value pushed back to Lua.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetCameraCullingLayer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Camera arg0 = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
			// The int from GoUtil.GetCameraCullingLayer is pushed as a Lua integer.
			int o = GoUtil.GetCameraCullingLayer(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Instantiate(System.IntPtr L)
	{
		try
		{
			// Instantiate requires exactly four arguments: an object followed by three numbers.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			// The generic CheckObject is used here with UnityEngine.Object rather than GameObject.
			// Position 1 is therefore checked against UnityEngine.Object instead of GameObject.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.CheckObject<UnityEngine.Object>(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.GameObject o = GoUtil.Instantiate(arg0, arg1, arg2, arg3);
			// The GameObject from GoUtil.Instantiate is pushed back with PushSealed as the single
			// result.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
