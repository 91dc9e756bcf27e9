/// <summary>
/// Binds Framework.GameObjectUtil's static helpers to Lua as the library GameObjectUtil. Register
/// maps each Lua name to a callback, and each callback works on the Lua stack in the same way. It
/// reads arguments from slots 1..n and type-checks them against the C# parameter types. It calls
/// the matching GameObjectUtil method, pushes any result, and returns how many values it pushed.
/// Callbacks with more than one signature pick the call by the argument count from lua_gettop.
/// Callbacks with one signature let CheckArgsCount enforce the count. Each callback turns any
/// thrown C# exception into a Lua error rather than letting it cross the native boundary.
/// </summary>
public class Framework_GameObjectUtilWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registration has to sit between BeginStaticLibs and EndStaticLibs so that every
		// RegFunction lands in the GameObjectUtil table rather than somewhere else.
		L.BeginStaticLibs("GameObjectUtil");
		L.RegFunction("Clone", Clone);
		L.RegFunction("CloneAndSetParent", CloneAndSetParent);
		L.RegFunction("AddChildToParent", AddChildToParent);
		L.RegFunction("AddNewChildToParent", AddNewChildToParent);
		L.RegFunction("AddPrefabChildToParent", AddPrefabChildToParent);
		L.RegFunction("ClearChildren", ClearChildren);
		L.RegFunction("Destroy", Destroy);
		L.RegFunction("Reset", Reset);
		L.RegFunction("AddComponentOnce", AddComponentOnce);
		L.RegFunction("FindChild", FindChild);
		L.RegFunction("FindOffspring", FindOffspring);
		L.RegFunction("FindOffspringComponent", FindOffspringComponent);
		L.RegFunction("SetLayerRecursively", SetLayerRecursively);
		L.RegFunction("SetTagRecursively", SetTagRecursively);
		L.RegFunction("GetChildren", GetChildren);
		L.RegFunction("SetVisible", SetVisible);
		L.RegFunction("SetRendererMaterialColor", SetRendererMaterialColor);
		L.RegFunction("ClearAllTween", ClearAllTween);
		L.EndStaticLibs();
	}
	/// <summary>
	/// The attribute marks the static method as callable from native Lua code, which ahead-of-time
	/// compiled builds require for the method to work as a LuaCSFunction pointer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Clone(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed, which here picks between the
			// one-argument and two-argument forms of Clone.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject o = Framework.GameObjectUtil.Clone(arg0);
				// Returning 1 tells Lua that one value, the cloned GameObject, was left on the
				// stack as the call's result.
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject o = Framework.GameObjectUtil.Clone(arg0,arg1);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			// Any argument count other than 1 or 2 reaches this line and raises a Lua error naming
			// the method; a call with three arguments, for example, ends up here.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.GameObjectUtil.Clone");
		}
		catch(System.Exception e)
		{
			// The exception's value is returned so the callback still yields an int, while Lua
			// receives the error instead of the C# exception unwinding through native frames.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CloneAndSetParent(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Two arguments select the form without a string, and three select the form whose
			// third argument is a string, so a nil third argument still counts as three and must
			// pass CheckString.
			if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				// The generic CheckObject form is used for Transform, so the parent must be a
				// Transform, not a GameObject.
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				UnityEngine.GameObject o = Framework.GameObjectUtil.CloneAndSetParent(arg0,arg1);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 3);
				UnityEngine.GameObject o = Framework.GameObjectUtil.CloneAndSetParent(arg0,arg1,arg2);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.GameObjectUtil.CloneAndSetParent");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddChildToParent(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Both the child and the parent must be GameObjects, and the optional third argument
			// is checked as a string.
			if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject o = Framework.GameObjectUtil.AddChildToParent(arg0,arg1);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 3);
				UnityEngine.GameObject o = Framework.GameObjectUtil.AddChildToParent(arg0,arg1,arg2);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.GameObjectUtil.AddChildToParent");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddNewChildToParent(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// The one-argument form passes only the parent, and the two-argument form adds a
			// string.
			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject o = Framework.GameObjectUtil.AddNewChildToParent(arg0);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.GameObject o = Framework.GameObjectUtil.AddNewChildToParent(arg0,arg1);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.GameObjectUtil.AddNewChildToParent");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddPrefabChildToParent(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Argument order matches AddChildToParent: two GameObjects, then an optional string.
			if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject o = Framework.GameObjectUtil.AddPrefabChildToParent(arg0,arg1);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 3);
				UnityEngine.GameObject o = Framework.GameObjectUtil.AddPrefabChildToParent(arg0,arg1,arg2);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.GameObjectUtil.AddPrefabChildToParent");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearChildren(System.IntPtr L)
	{
		try
		{
			// Exactly one argument is required, and nothing is pushed, so the Lua call returns no
			// values (return 0).
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			Framework.GameObjectUtil.ClearChildren(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Destroy(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Any UnityEngine.Object is accepted here, not only GameObjects, so components and
			// assets can be passed to Destroy as well.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.CheckObject<UnityEngine.Object>(L, 1);
			Framework.GameObjectUtil.Destroy(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			Framework.GameObjectUtil.Reset(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddComponentOnce(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The second argument must be a Lua value that stands for a C# System.Type, for
			// example a registered component type, not a string type name.
			System.Type arg1 = LuaInterface.ToLua.CheckMonoType(L, 2);
			UnityEngine.Component o = Framework.GameObjectUtil.AddComponentOnce(arg0,arg1);
			// The result is pushed through the general Push, not PushSealed, because the declared
			// type is the Component base class and the actual object may be any subclass.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindChild(System.IntPtr L)
	{
		try
		{
			// FindChild and FindOffspring share the same signature, a root GameObject and a
			// string, and each pushes one GameObject result.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = Framework.GameObjectUtil.FindChild(arg0,arg1);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindOffspring(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = Framework.GameObjectUtil.FindOffspring(arg0,arg1);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindOffspringComponent(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The type argument comes before the name string, so the Lua call order is (root,
			// type, name).
			System.Type arg1 = LuaInterface.ToLua.CheckMonoType(L, 2);
			System.String arg2 = LuaInterface.ToLua.CheckString(L, 3);
			UnityEngine.Object o = Framework.GameObjectUtil.FindOffspringComponent(arg0,arg1,arg2);
			// The declared return is UnityEngine.Object, so Push is used to keep the runtime type
			// of whatever component is found.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLayerRecursively(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The layer arrives as a Lua number and is truncated toward zero, so 8.6 becomes layer
			// 8.
			System.Int32 arg1 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Framework.GameObjectUtil.SetLayerRecursively(arg0,arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetTagRecursively(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The tag is passed on as given; the string check only confirms the Lua value is a
			// string.
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Framework.GameObjectUtil.SetTagRecursively(arg0,arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetChildren(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject[] o = Framework.GameObjectUtil.GetChildren(arg0);
			// The GameObject array is pushed as one value, so Lua gets a single result that holds
			// all of the children.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetVisible(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// luaL_checkboolean requires an actual Lua boolean in slot 2, so values like 0 or nil
			// do not count as false here.
			System.Boolean arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Framework.GameObjectUtil.SetVisible(arg0,arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetRendererMaterialColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// ToColor reads slot 2 as a Unity Color, and CheckArgsCount has already confirmed that
			// a second argument exists.
			UnityEngine.Color arg1 = LuaInterface.ToLua.ToColor(L, 2);
			Framework.GameObjectUtil.SetRendererMaterialColor(arg0,arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearAllTween(System.IntPtr L)
	{
		try
		{
			// One argument calls ClearAllTween with only the GameObject, and two add a boolean
			// flag; both forms return no values to Lua.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				Framework.GameObjectUtil.ClearAllTween(arg0);
				return 0;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				System.Boolean arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				Framework.GameObjectUtil.ClearAllTween(arg0,arg1);
				return 0;
			}
			// Zero arguments or more than two arguments fall through to this Lua error.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.GameObjectUtil.ClearAllTween");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
