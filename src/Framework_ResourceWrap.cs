/*
 * Exposes the Framework.Resource class to Lua scripts through the ToLua binding layer. Register
 * declares the class on a LuaState and maps each Lua-visible name to a static callback, and each
 * property to a getter plus an optional setter. When Lua calls one of these, the callback receives
 * the raw Lua state pointer. It reads its arguments from the stack by position, with slot 1
 * holding the resource instance for instance members, forwards to the C# member, pushes any result
 * and returns how many values it pushed. Every callback catches managed exceptions and turns them
 * into Lua errors, so an exception never unwinds across the native call boundary.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.Networking;

public class Framework_ResourceWrap
{
	/// <summary>
	/// Register must run on a LuaState before Lua code uses Framework.Resource. Names passed to
	/// RegFunction become members callable from Lua, for example res:GetAsset("name"). A RegVar
	/// with a null setter, such as MAX_TRY_COUNT, IsSuccess or RefCount, gives Lua read access with
	/// no assignment path through this binding.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Framework.Resource), typeof(object), null);
		L.RegFunction("SetWWWAsset", SetWWWAsset);
		L.RegFunction("SetAssetBundle", SetAssetBundle);
		L.RegFunction("SetBytes", SetBytes);
		L.RegFunction("SetText", SetText);
		L.RegFunction("SetTexture", SetTexture);
		L.RegFunction("SetAudioClip", SetAudioClip);
		L.RegFunction("PreloadAssetBundleAsset", PreloadAssetBundleAsset);
		L.RegFunction("SetDirectAsset", SetDirectAsset);
		L.RegFunction("GetText", GetText);
		L.RegFunction("GetBytes", GetBytes);
		L.RegFunction("GetAllAssets", GetAllAssets);
		L.RegFunction("GetAssetAsync", GetAssetAsync);
		L.RegFunction("GetMainAsset", GetMainAsset);
		L.RegFunction("GetAsset", GetAsset);
		L.RegFunction("UnloadBinaryBytes", UnloadBinaryBytes);
		L.RegFunction("Retain", Retain);
		L.RegFunction("Release", Release);
		L.RegFunction("SetDependencies", SetDependencies);
		L.RegFunction("GetDependencies", GetDependencies);
		L.RegFunction("Destroy", Destroy);
		// Lua constructs instances with Framework.Resource.New(), which routes to
		// _CreateFramework_Resource.
		L.RegFunction("New", _CreateFramework_Resource);
		// tostring() on a wrapped resource goes through ToLua's shared op_ToString handler.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("MAX_TRY_COUNT", get_MAX_TRY_COUNT, null);
		L.RegVar("NeedPreLoad", get_NeedPreLoad, set_NeedPreLoad);
		L.RegVar("bytesUnloaded", get_bytesUnloaded, null);
		L.RegVar("assetBundle", get_assetBundle, null);
		L.RegVar("DirectObject", get_DirectObject, null);
		L.RegVar("AssetObject", get_AssetObject, null);
		L.RegVar("ResPath", get_ResPath, set_ResPath);
		L.RegVar("ResType", get_ResType, set_ResType);
		L.RegVar("IsDestroy", get_IsDestroy, null);
		L.RegVar("TryLoadCount", get_TryLoadCount, set_TryLoadCount);
		L.RegVar("ErrorText", get_ErrorText, set_ErrorText);
		L.RegVar("IsDone", get_IsDone, set_IsDone);
		L.RegVar("IsSuccess", get_IsSuccess, null);
		L.RegVar("RefCount", get_RefCount, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateFramework_Resource(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only the zero-argument form is accepted. For example, New(x) leaves one value on the
			// stack and falls through to the error below.
			if (num == 0)
			{
				Framework.Resource o = new Framework.Resource();
				// Wraps the new instance as a Lua value, and the return of 1 tells Lua that one
				// result was pushed.
				ToLua.PushObject(L, o);
				return 1;
			}
			// luaL_throw raises a Lua error; its int return only satisfies the callback signature.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Framework.Resource.New");
		}
		catch (Exception e)
		{
			// Converts the managed exception into a Lua error so it surfaces in the calling script
			// instead of escaping into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetWWWAsset(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Both C# overloads take one argument, so the stack count cannot choose between them.
			// The runtime type of slot 2 decides instead: DownloadHandler is tested first, then
			// WWW, and an argument of neither type reaches the error below.
			if (num == 2 && TypeChecker.CheckTypes<DownloadHandler>(L, 2))
			{
				// Slot 1 goes through CheckObject, which raises a Lua error if it is not a
				// Resource. Slot 2 is read with the unchecked ToObject because its type was
				// already verified above.
				Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				DownloadHandler downloadHandler = (DownloadHandler)ToLua.ToObject(L, 2);
				resource.SetWWWAsset(downloadHandler);
				return 0;
			}
			if (num == 2 && TypeChecker.CheckTypes<WWW>(L, 2))
			{
				Framework.Resource resource2 = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				WWW www = (WWW)ToLua.ToObject(L, 2);
				resource2.SetWWWAsset(www);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.Resource.SetWWWAsset");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAssetBundle(IntPtr L)
	{
		try
		{
			// Requires exactly two stack values, the instance plus the argument. Any other count
			// raises a Lua error before the resource is touched.
			ToLua.CheckArgsCount(L, 2);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			AssetBundle assetBundle = (AssetBundle)ToLua.CheckObject<AssetBundle>(L, 2);
			resource.SetAssetBundle(assetBundle);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			// Converts the Lua value in slot 2 into a managed byte array before it is handed to
			// the resource.
			byte[] bytes = ToLua.CheckByteBuffer(L, 2);
			resource.SetBytes(bytes);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			string text = ToLua.CheckString(L, 2);
			resource.SetText(text);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetTexture(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			Texture2D texture = (Texture2D)ToLua.CheckObject(L, 2, typeof(Texture2D));
			resource.SetTexture(texture);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAudioClip(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			AudioClip clip = (AudioClip)ToLua.CheckObject(L, 2, typeof(AudioClip));
			resource.SetAudioClip(clip);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PreloadAssetBundleAsset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			// The Lua function in slot 2 is turned into a C# delegate that receives the resource
			// when preloading completes. The returned IEnumerator is only pushed, not run here, so
			// the Lua caller has to drive it, for example through a coroutine runner.
			Action<Framework.Resource> onCompleted = (Action<Framework.Resource>)(object)ToLua.CheckDelegate<Action<Framework.Resource>>(L, 2);
			System.Collections.IEnumerator o = resource.PreloadAssetBundleAsset(onCompleted);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDirectAsset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			// Any UnityEngine.Object subtype is accepted here; the check only ensures slot 2
			// derives from UnityEngine.Object.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 2);
			resource.SetDirectAsset(obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			string text = resource.GetText();
			// Standard Lua lua_pushstring pushes nil for a null pointer, so a null text from
			// GetText reaches Lua as nil rather than an empty string.
			LuaDLL.lua_pushstring(L, text);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			byte[] array = resource.GetBytes();
			// The byte array is pushed as a single return value.
			ToLua.Push(L, array);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAllAssets(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			UnityEngine.Object[] array = resource.GetAllAssets();
			ToLua.Push(L, array);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAssetAsync(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// The overload is chosen purely by stack count, where the count includes the instance.
			// For example, res:GetAssetAsync("icon", typeof(Texture2D)) puts 3 values on the stack
			// and takes the name-plus-type branch. A count of 0 or more than 4 reaches the error
			// at the end.
			if (num == 1)
			{
				Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				// Every branch only creates and pushes the IEnumerator; loading proceeds only as
				// the caller advances it.
				System.Collections.IEnumerator o = resource.GetAssetAsync();
				ToLua.Push(L, o);
				return 1;
			}
			if (num == 2)
			{
				Framework.Resource resource2 = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				System.Collections.IEnumerator o2 = resource2.GetAssetAsync(assetName);
				ToLua.Push(L, o2);
				return 1;
			}
			if (num == 3)
			{
				Framework.Resource resource3 = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				string assetName2 = ToLua.CheckString(L, 2);
				// CheckMonoType expects a System.Type value from Lua in slot 3 and raises a Lua
				// error for anything else.
				Type type = ToLua.CheckMonoType(L, 3);
				System.Collections.IEnumerator o3 = resource3.GetAssetAsync(assetName2, type);
				ToLua.Push(L, o3);
				return 1;
			}
			if (num == 4)
			{
				Framework.Resource resource4 = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				string assetName3 = ToLua.CheckString(L, 2);
				Type assetType = ToLua.CheckMonoType(L, 3);
				// The callback in slot 4 is wrapped as Action<UnityEngine.Object> and receives the
				// loaded asset.
				Action<UnityEngine.Object> onCompleted = (Action<UnityEngine.Object>)(object)ToLua.CheckDelegate<Action<UnityEngine.Object>>(L, 4);
				System.Collections.IEnumerator o4 = resource4.GetAssetAsync(assetName3, assetType, onCompleted);
				ToLua.Push(L, o4);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.Resource.GetAssetAsync");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMainAsset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			UnityEngine.Object obj = resource.GetMainAsset();
			ToLua.Push(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAsset(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// This is the synchronous counterpart of GetAssetAsync and uses the same count-based
			// dispatch: 1 value means the default asset, 2 means by name, 3 means by name and
			// System.Type. The asset is pushed as the immediate return value.
			if (num == 1)
			{
				Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				UnityEngine.Object obj = resource.GetAsset();
				ToLua.Push(L, obj);
				return 1;
			}
			if (num == 2)
			{
				Framework.Resource resource2 = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				string assetName = ToLua.CheckString(L, 2);
				UnityEngine.Object obj2 = resource2.GetAsset(assetName);
				ToLua.Push(L, obj2);
				return 1;
			}
			if (num == 3)
			{
				Framework.Resource resource3 = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				string assetName2 = ToLua.CheckString(L, 2);
				Type assetType = ToLua.CheckMonoType(L, 3);
				UnityEngine.Object obj3 = resource3.GetAsset(assetName2, assetType);
				ToLua.Push(L, obj3);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.Resource.GetAsset");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnloadBinaryBytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			resource.UnloadBinaryBytes();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Retain(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			// RefCount has no setter in this binding, so from Lua the count changes only through
			// calls such as Retain and Release.
			resource.Retain();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Release(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			resource.Release();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDependencies(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			// Slot 2 must hold a wrapped List<Framework.Resource> object; the check is made
			// against that exact list type.
			System.Collections.Generic.List<Framework.Resource> deps = (System.Collections.Generic.List<Framework.Resource>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Framework.Resource>));
			resource.SetDependencies(deps);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetDependencies(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Dispatch is by count here too: with no extra argument the whole dependency list is
			// returned, and with a path string a single Resource is returned.
			if (num == 1)
			{
				Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				System.Collections.Generic.List<Framework.Resource> dependencies = resource.GetDependencies();
				// The list is pushed with PushSealed, while the single Resource in the other
				// branch uses PushObject.
				ToLua.PushSealed(L, dependencies);
				return 1;
			}
			if (num == 2)
			{
				Framework.Resource resource2 = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
				string path = ToLua.CheckString(L, 2);
				// Whatever Resource the lookup by path returns is pushed as the single result.
				Framework.Resource dependencies2 = resource2.GetDependencies(path);
				ToLua.PushObject(L, dependencies2);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Framework.Resource.GetDependencies");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Framework.Resource resource = (Framework.Resource)ToLua.CheckObject<Framework.Resource>(L, 1);
			resource.Destroy();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MAX_TRY_COUNT(IntPtr L)
	{
		try
		{
			// MAX_TRY_COUNT is static, so no instance is read from the stack; the integer is
			// pushed directly.
			LuaDLL.lua_pushinteger(L, Framework.Resource.MAX_TRY_COUNT);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NeedPreLoad(IntPtr L)
	{
		// obj is declared outside the try so the catch block can hand it to toluaL_exception. That
		// lets the error carry the "attempt to index" message when the receiver read from slot 1
		// was nil.
		object obj = null;
		try
		{
			// ToObject does no type check. A nil receiver yields null and fails at the property
			// read, and a value of another type fails at the cast; both cases end in the catch
			// below.
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			bool needPreLoad = resource.NeedPreLoad;
			// The C# bool maps directly onto a Lua boolean.
			LuaDLL.lua_pushboolean(L, needPreLoad);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index NeedPreLoad on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_bytesUnloaded(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			bool bytesUnloaded = resource.bytesUnloaded;
			LuaDLL.lua_pushboolean(L, bytesUnloaded);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index bytesUnloaded on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_assetBundle(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			// The bundle is pushed as a wrapped Unity object, and a null bundle is pushed as-is.
			AssetBundle assetBundle = resource.assetBundle;
			ToLua.Push(L, assetBundle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index assetBundle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DirectObject(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			UnityEngine.Object directObject = resource.DirectObject;
			ToLua.Push(L, directObject);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index DirectObject on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AssetObject(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			UnityEngine.Object assetObject = resource.AssetObject;
			ToLua.Push(L, assetObject);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index AssetObject on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResPath(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			string resPath = resource.ResPath;
			LuaDLL.lua_pushstring(L, resPath);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResType(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			// ResType is an int on the C# side and reaches Lua as an integer.
			int resType = resource.ResType;
			LuaDLL.lua_pushinteger(L, resType);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsDestroy(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			bool isDestroy = resource.IsDestroy;
			LuaDLL.lua_pushboolean(L, isDestroy);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsDestroy on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TryLoadCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			int tryLoadCount = resource.TryLoadCount;
			LuaDLL.lua_pushinteger(L, tryLoadCount);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index TryLoadCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ErrorText(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			string errorText = resource.ErrorText;
			LuaDLL.lua_pushstring(L, errorText);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ErrorText on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsDone(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			bool isDone = resource.IsDone;
			LuaDLL.lua_pushboolean(L, isDone);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsDone on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsSuccess(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			bool isSuccess = resource.IsSuccess;
			LuaDLL.lua_pushboolean(L, isSuccess);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsSuccess on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RefCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			int refCount = resource.RefCount;
			LuaDLL.lua_pushinteger(L, refCount);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index RefCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_NeedPreLoad(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			// Setters read the new value from slot 2 because Lua passes the instance first and the
			// assigned value second. luaL_checkboolean raises a Lua error unless slot 2 holds a
			// boolean.
			bool needPreLoad = LuaDLL.luaL_checkboolean(L, 2);
			resource.NeedPreLoad = needPreLoad;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index NeedPreLoad on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ResPath(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			// CheckString raises a Lua error if slot 2 cannot be read as a string, and the
			// resource is left unchanged.
			string resPath = ToLua.CheckString(L, 2);
			resource.ResPath = resPath;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ResType(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			// The Lua number is cast to int, which truncates toward zero. For example, assigning
			// 2.7 stores 2, and assigning -1.5 stores -1.
			int resType = (int)LuaDLL.luaL_checknumber(L, 2);
			resource.ResType = resType;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ResType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_TryLoadCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			// The same truncating cast applies here. The value is stored as given; this setter
			// does not compare it with MAX_TRY_COUNT.
			int tryLoadCount = (int)LuaDLL.luaL_checknumber(L, 2);
			resource.TryLoadCount = tryLoadCount;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index TryLoadCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ErrorText(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			// An assignment that fails the string check raises before ErrorText is written, so the
			// previous text stays in place.
			string errorText = ToLua.CheckString(L, 2);
			resource.ErrorText = errorText;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ErrorText on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsDone(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Framework.Resource resource = (Framework.Resource)obj;
			// Lua can set IsDone directly, while IsSuccess, which is registered without a setter,
			// can only be read from Lua.
			bool isDone = LuaDLL.luaL_checkboolean(L, 2);
			resource.IsDone = isDone;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsDone on a nil value");
		}
	}
}
