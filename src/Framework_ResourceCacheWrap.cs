/*
 * Exposes Framework.ResourceCache to Lua through ToLua bindings. Register declares the class and
 * binds each Lua-visible name to one of the static callbacks below, and properties to getter and
 * setter pairs. Each callback reads its arguments from the Lua stack, where index 1 holds the
 * ResourceCache instance (the receiver of a colon call). It then picks a C# overload by argument
 * count and, where counts collide, by argument types, calls it, pushes any result and returns how
 * many values it pushed. Register must run on a LuaState before scripts use these names.
 */
using System;
using Framework;
using LuaInterface;

public class Framework_ResourceCacheWrap
{
	/// <summary>
	/// Everything registered between BeginClass and EndClass is attached to the ResourceCache class
	/// table, so every RegFunction and RegVar call must stay inside that bracket.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passes Singleton<ResourceCache> as the base type, so the class is registered as deriving
		// from it rather than as a root type.
		L.BeginClass(typeof(global::Framework.ResourceCache), typeof(global::Framework.Singleton<global::Framework.ResourceCache>), null);
		L.RegFunction("Init", (LuaCSFunction)Init);
		L.RegFunction("EnableUnityCachingCompression", (LuaCSFunction)EnableUnityCachingCompression);
		L.RegFunction("EnableUnityCachingSystem", (LuaCSFunction)EnableUnityCachingSystem);
		L.RegFunction("ClearCaching", (LuaCSFunction)ClearCaching);
		L.RegFunction("LoadMainManifest", (LuaCSFunction)LoadMainManifest);
		L.RegFunction("AddLuaBundle", (LuaCSFunction)AddLuaBundle);
		L.RegFunction("RemoveListener", (LuaCSFunction)RemoveListener);
		L.RegFunction("GetResourceNoLoadIfNotExists", (LuaCSFunction)GetResourceNoLoadIfNotExists);
		L.RegFunction("GetResource", (LuaCSFunction)GetResource);
		L.RegFunction("OnResourceDone", (LuaCSFunction)OnResourceDone);
		L.RegFunction("DestroyResource", (LuaCSFunction)DestroyResource);
		L.RegFunction("DestroyUnusedResources", (LuaCSFunction)DestroyUnusedResources);
		L.RegFunction("GetAssetAsync", (LuaCSFunction)GetAssetAsync);
		L.RegFunction("DumpWithPattern", (LuaCSFunction)DumpWithPattern);
		L.RegFunction("Dump", (LuaCSFunction)Dump);
		// Lua creates instances through "New", which maps to the constructor wrapper below; that
		// wrapper accepts only a call with no arguments.
		L.RegFunction("New", (LuaCSFunction)_CreateFramework_ResourceCache);
		// Lua's __tostring metamethod is routed to ToLua's generic conversion, so tostring(cache)
		// in Lua produces the C# object's string form.
		L.RegFunction("__tostring", (LuaCSFunction)ToLua.op_ToString);
		// A null setter makes the property read-only from Lua: resLoadMode can be read but not
		// assigned.
		L.RegVar("resLoadMode", (LuaCSFunction)get_resLoadMode, null);
		// isLuaBundle and the caching delay and storage properties below pass both a getter and a
		// setter, so Lua can read and assign them.
		L.RegVar("isLuaBundle", (LuaCSFunction)get_isLuaBundle, (LuaCSFunction)set_isLuaBundle);
		L.RegVar("UnityCachingExpirationDelayInSecs", (LuaCSFunction)get_UnityCachingExpirationDelayInSecs, (LuaCSFunction)set_UnityCachingExpirationDelayInSecs);
		L.RegVar("UnityCachingExpirationDelayInMinutes", (LuaCSFunction)get_UnityCachingExpirationDelayInMinutes, (LuaCSFunction)set_UnityCachingExpirationDelayInMinutes);
		L.RegVar("UnityCachingExpirationDelayInHours", (LuaCSFunction)get_UnityCachingExpirationDelayInHours, (LuaCSFunction)set_UnityCachingExpirationDelayInHours);
		L.RegVar("UnityCachingExpirationDelayInDays", (LuaCSFunction)get_UnityCachingExpirationDelayInDays, (LuaCSFunction)set_UnityCachingExpirationDelayInDays);
		L.RegVar("UnityCachingMaximumStorageSpaceInMb", (LuaCSFunction)get_UnityCachingMaximumStorageSpaceInMb, (LuaCSFunction)set_UnityCachingMaximumStorageSpaceInMb);
		// The unused space, used space and space path properties are read-only from Lua, like
		// resLoadMode.
		L.RegVar("UnityCachingUnusedSpaceInMb", (LuaCSFunction)get_UnityCachingUnusedSpaceInMb, null);
		L.RegVar("UnityCachingUsedSpaceInMb", (LuaCSFunction)get_UnityCachingUsedSpaceInMb, null);
		L.RegVar("UnityCachingSpacePath", (LuaCSFunction)get_UnityCachingSpacePath, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as a native callback, which ahead-of-time
	/// compiled platforms need before Lua can call it as a C function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateFramework_ResourceCache(IntPtr L)
	{
		try
		{
			// The count is every value on the stack; a dot call with no arguments such as
			// ResourceCache.New() gives 0, while a colon call would add a receiver and fall into
			// the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				global::Framework.ResourceCache obj = new global::Framework.ResourceCache();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error with this message, so the returned value is
				// nominal rather than a count of results.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Framework.ResourceCache.New");
			}
		}
		catch (Exception e)
		{
			// The C# exception is turned into a Lua error here, so it does not unwind across the
			// native Lua call boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Two Init overloads are told apart by count: 3 is the receiver plus GameObject and
			// load mode, and 4 adds a trailing bool.
			if (count == 3)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				// The load mode is read as a boxed object of the enum type and then unboxed; a
				// value of another type makes CheckObject raise an error.
				global::Framework.ResourceLoadMode arg1 = (global::Framework.ResourceLoadMode)ToLua.CheckObject(L, 3, typeof(global::Framework.ResourceLoadMode));
				obj.Init(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				global::Framework.ResourceLoadMode arg1 = (global::Framework.ResourceLoadMode)ToLua.CheckObject(L, 3, typeof(global::Framework.ResourceLoadMode));
				// luaL_checkboolean requires an actual Lua boolean in position 4; passing nil or a
				// number raises an error rather than being coerced.
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.Init(arg0, arg1, arg2);
				return 0;
			}

			// Reached for any count other than 3 or 4, for example calling Init with only the
			// receiver.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.ResourceCache.Init");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnableUnityCachingCompression(IntPtr L)
	{
		try
		{
			// CheckArgsCount demands exactly two stack values, the receiver and the flag, and
			// raises an error for any other count.
			ToLua.CheckArgsCount(L, 2);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.EnableUnityCachingCompression(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnableUnityCachingSystem(IntPtr L)
	{
		try
		{
			// Same shape as EnableUnityCachingCompression: exactly the receiver plus one boolean.
			ToLua.CheckArgsCount(L, 2);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.EnableUnityCachingSystem(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearCaching(IntPtr L)
	{
		try
		{
			// Only the receiver is allowed; any extra argument is rejected by the count check.
			ToLua.CheckArgsCount(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
			obj.ClearCaching();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadMainManifest(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen purely by count: 2 passes only the string, 3 adds a function,
			// 4 adds a function and a table. For example cache:LoadMainManifest("m", fn) puts 3
			// values on the stack and takes the second branch.
			if (count == 2)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				obj.LoadMainManifest(arg0);
				return 0;
			}
			else if (count == 3)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// Because this branch is selected by count alone, CheckLuaFunction both validates
				// and converts; a non-function in position 3 raises an error instead of trying
				// another overload.
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				obj.LoadMainManifest(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				obj.LoadMainManifest(arg0, arg1, arg2);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.ResourceCache.LoadMainManifest");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddLuaBundle(IntPtr L)
	{
		try
		{
			// Exactly three values: the receiver, a string, and an AssetBundle userdata in
			// position 3.
			ToLua.CheckArgsCount(L, 3);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.AssetBundle arg1 = (UnityEngine.AssetBundle)ToLua.CheckObject<UnityEngine.AssetBundle>(L, 3);
			obj.AddLuaBundle(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Two three-argument overloads share a count, so the type of position 3 decides. The
			// LuaFunction test runs first, and the CompleteHandler branch is reached only when
			// that test fails.
			if (count == 3 && TypeChecker.CheckTypes<LuaFunction>(L, 3))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// The type was already confirmed by the branch condition, so the non-checking
				// ToLuaFunction conversion is used here.
				LuaFunction arg1 = ToLua.ToLuaFunction(L, 3);
				obj.RemoveListener(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Framework.ResourceListener.CompleteHandler>(L, 3))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				global::Framework.ResourceListener.CompleteHandler arg1 = (global::Framework.ResourceListener.CompleteHandler)ToLua.ToObject(L, 3);
				obj.RemoveListener(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				obj.RemoveListener(arg0, arg1, arg2);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.ResourceCache.RemoveListener");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResourceNoLoadIfNotExists(IntPtr L)
	{
		try
		{
			// Exactly the receiver and one string. The returned Resource is pushed as a single
			// result, so the callback reports one value.
			ToLua.CheckArgsCount(L, 2);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			global::Framework.Resource o = obj.GetResourceNoLoadIfNotExists(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResource(IntPtr L)
	{
		try
		{
			// GetResource has seven overloads. Branches are tried top to bottom and the first one
			// whose count and types match wins, so reordering them changes which overload a given
			// Lua call reaches.
			int count = LuaDLL.lua_gettop(L);

			// Both count-3 branches are guarded by a type test on position 3; the CompleteHandler
			// test runs before the LuaFunction test.
			if (count == 3 && TypeChecker.CheckTypes<Framework.ResourceListener.CompleteHandler>(L, 3))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				global::Framework.ResourceListener.CompleteHandler arg1 = (global::Framework.ResourceListener.CompleteHandler)ToLua.ToObject(L, 3);
				global::Framework.Resource o = obj.GetResource(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<LuaFunction>(L, 3))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.ToLuaFunction(L, 3);
				global::Framework.Resource o = obj.GetResource(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<LuaFunction, LuaTable>(L, 3))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.ToLuaFunction(L, 3);
				LuaTable arg2 = ToLua.ToLuaTable(L, 4);
				global::Framework.Resource o = obj.GetResource(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Framework.ResourceListener.CompleteHandler, int>(L, 3))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				global::Framework.ResourceListener.CompleteHandler arg1 = (global::Framework.ResourceListener.CompleteHandler)ToLua.ToObject(L, 3);
				// lua_tonumber yields a double and the cast truncates toward zero, so a Lua value
				// of 2.7 arrives as 2 and -2.7 as -2.
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				global::Framework.Resource o = obj.GetResource(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<LuaFunction, LuaTable, int>(L, 3))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.ToLuaFunction(L, 3);
				LuaTable arg2 = ToLua.ToLuaTable(L, 4);
				int arg3 = (int)LuaDLL.lua_tonumber(L, 5);
				global::Framework.Resource o = obj.GetResource(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<Framework.ResourceListener.CompleteHandler, int, bool>(L, 3))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				global::Framework.ResourceListener.CompleteHandler arg1 = (global::Framework.ResourceListener.CompleteHandler)ToLua.ToObject(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				// The branch condition already confirmed a boolean in position 5, so lua_toboolean
				// returns its value directly.
				bool arg3 = LuaDLL.lua_toboolean(L, 5);
				global::Framework.Resource o = obj.GetResource(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				// luaL_checknumber raises an error for a non-number, and the cast then truncates
				// the fraction the same way as the looser branches.
				int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				global::Framework.Resource o = obj.GetResource(arg0, arg1, arg2, arg3, arg4);
				ToLua.PushObject(L, o);
				return 1;
			}

			// Reached when no count and type combination matched, for example three values where
			// position 3 is neither a handler nor a function.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.ResourceCache.GetResource");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnResourceDone(IntPtr L)
	{
		try
		{
			// Exactly three values: the receiver, a Resource userdata and a boolean flag, all
			// checked strictly.
			ToLua.CheckArgsCount(L, 3);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
			global::Framework.Resource arg0 = (global::Framework.Resource)ToLua.CheckObject<global::Framework.Resource>(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.OnResourceDone(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyResource(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A Resource can be destroyed by object or by name. Position 2 is tested as a Resource
			// first and then as a string; any other type falls through to the error.
			if (count == 2 && TypeChecker.CheckTypes<Framework.Resource>(L, 2))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				global::Framework.Resource arg0 = (global::Framework.Resource)ToLua.ToObject(L, 2);
				obj.DestroyResource(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				// The string type was already confirmed by the condition, so the non-checking
				// ToString conversion is enough here.
				string arg0 = ToLua.ToString(L, 2);
				obj.DestroyResource(arg0);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.ResourceCache.DestroyResource");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyUnusedResources(IntPtr L)
	{
		try
		{
			// Only the receiver; the call takes no other arguments and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
			obj.DestroyUnusedResources();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAssetAsync(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Each higher count appends one more argument to the previous form: count 3 adds a
			// callback, 4 adds a string, 5 adds a Type. Every branch validates strictly, so a
			// wrong type raises an error instead of trying a shorter overload.
			if (count == 2)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				global::Framework.Resource arg0 = (global::Framework.Resource)ToLua.CheckObject<global::Framework.Resource>(L, 2);
				obj.GetAssetAsync(arg0);
				return 0;
			}
			else if (count == 3)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				global::Framework.Resource arg0 = (global::Framework.Resource)ToLua.CheckObject<global::Framework.Resource>(L, 2);
				// CheckDelegate produces an Action<UnityEngine.Object> from position 3, so the C#
				// method can call back into Lua with the loaded object.
				Action<UnityEngine.Object> arg1 = (Action<UnityEngine.Object>)ToLua.CheckDelegate<Action<UnityEngine.Object>>(L, 3);
				obj.GetAssetAsync(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				global::Framework.Resource arg0 = (global::Framework.Resource)ToLua.CheckObject<global::Framework.Resource>(L, 2);
				Action<UnityEngine.Object> arg1 = (Action<UnityEngine.Object>)ToLua.CheckDelegate<Action<UnityEngine.Object>>(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				obj.GetAssetAsync(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				global::Framework.Resource arg0 = (global::Framework.Resource)ToLua.CheckObject<global::Framework.Resource>(L, 2);
				Action<UnityEngine.Object> arg1 = (Action<UnityEngine.Object>)ToLua.CheckDelegate<Action<UnityEngine.Object>>(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				// CheckMonoType reads a System.Type from position 5 and raises an error if the
				// value is not one.
				Type arg3 = ToLua.CheckMonoType(L, 5);
				obj.GetAssetAsync(arg0, arg1, arg2, arg3);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.ResourceCache.GetAssetAsync");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DumpWithPattern(IntPtr L)
	{
		try
		{
			// Exactly the receiver and the pattern string.
			ToLua.CheckArgsCount(L, 2);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.DumpWithPattern(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dump(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Count 1 dumps with no argument; count 2 passes the string through to the
			// one-argument overload.
			if (count == 1)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				obj.Dump();
				return 0;
			}
			else if (count == 2)
			{
				global::Framework.ResourceCache obj = (global::Framework.ResourceCache)ToLua.CheckObject<global::Framework.ResourceCache>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				obj.Dump(arg0);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.ResourceCache.Dump");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_resLoadMode(IntPtr L)
	{
		// o is declared outside the try so the catch block can pass it to toluaL_exception. If the
		// receiver is nil, o stays null, the property read throws, and the error is reported with
		// the "attempt to index" message instead of a bare exception.
		object o = null;

		try
		{
			// ToObject does no type check; a receiver of the wrong type fails at the cast on the
			// next line, and that exception is caught and reported the same way.
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			global::Framework.ResourceLoadMode ret = obj.resLoadMode;
			// The enum value goes through ToLua.Push, which selects the push conversion for the
			// enum's type.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resLoadMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isLuaBundle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			bool ret = obj.isLuaBundle;
			// Bool properties are pushed as Lua booleans, so Lua tests them directly without
			// comparing to numbers.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isLuaBundle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnityCachingExpirationDelayInSecs(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			int ret = obj.UnityCachingExpirationDelayInSecs;
			// The int value is pushed as a Lua integer; the Minutes, Hours and Days getters below
			// follow the same pattern, each reading its own property.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingExpirationDelayInSecs on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnityCachingExpirationDelayInMinutes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			int ret = obj.UnityCachingExpirationDelayInMinutes;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingExpirationDelayInMinutes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnityCachingExpirationDelayInHours(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			int ret = obj.UnityCachingExpirationDelayInHours;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingExpirationDelayInHours on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnityCachingExpirationDelayInDays(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			int ret = obj.UnityCachingExpirationDelayInDays;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingExpirationDelayInDays on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnityCachingMaximumStorageSpaceInMb(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			// Storage sizes are pushed with the same integer conversion as the delays.
			int ret = obj.UnityCachingMaximumStorageSpaceInMb;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingMaximumStorageSpaceInMb on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnityCachingUnusedSpaceInMb(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			// Same getter shape: read one int property and push it as the single result.
			int ret = obj.UnityCachingUnusedSpaceInMb;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingUnusedSpaceInMb on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnityCachingUsedSpaceInMb(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			int ret = obj.UnityCachingUsedSpaceInMb;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingUsedSpaceInMb on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UnityCachingSpacePath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			string ret = obj.UnityCachingSpacePath;
			// String properties are pushed with lua_pushstring rather than the integer path the
			// numeric getters use.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingSpacePath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isLuaBundle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			// A Lua property assignment passes the receiver at index 1 and the new value at index
			// 2, which must be a real boolean or the set raises an error.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isLuaBundle = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isLuaBundle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UnityCachingExpirationDelayInSecs(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			// The assigned number is truncated before storing, so setting 90.9 from Lua stores 90;
			// a non-number raises an error through luaL_checknumber.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.UnityCachingExpirationDelayInSecs = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingExpirationDelayInSecs on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UnityCachingExpirationDelayInMinutes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			// Same conversion as the seconds setter, applied to the minutes property.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.UnityCachingExpirationDelayInMinutes = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingExpirationDelayInMinutes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UnityCachingExpirationDelayInHours(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			// Same truncating conversion, applied to the hours property.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.UnityCachingExpirationDelayInHours = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingExpirationDelayInHours on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UnityCachingExpirationDelayInDays(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			// Same truncating conversion, applied to the days property.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.UnityCachingExpirationDelayInDays = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingExpirationDelayInDays on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_UnityCachingMaximumStorageSpaceInMb(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			global::Framework.ResourceCache obj = (global::Framework.ResourceCache)o;
			// The maximum storage value is truncated to int before assignment, like the delay
			// setters.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.UnityCachingMaximumStorageSpaceInMb = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UnityCachingMaximumStorageSpaceInMb on a nil value");
		}
	}
}
