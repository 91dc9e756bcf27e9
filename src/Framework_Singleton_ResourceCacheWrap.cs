using System;
using Framework;
using LuaInterface;

/// <summary>
/// Exposes Framework.Singleton&lt;ResourceCache&gt;, the base class of Framework.ResourceCache, to Lua,
/// so scripts reach the cache as Framework.ResourceCache.Instance.
/// </summary>
public class Framework_Singleton_ResourceCacheWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(global::Framework.Singleton<global::Framework.ResourceCache>), typeof(System.Object), "Singleton_ResourceCache");
		L.RegFunction("__tostring", (LuaCSFunction)ToLua.op_ToString);
		// Only a getter is registered, so Instance is read-only from Lua.
		L.RegVar("Instance", (LuaCSFunction)get_Instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLua.PushObject(L, global::Framework.Singleton<global::Framework.ResourceCache>.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
