/// <summary>
/// Exposes Framework.FogSetter.SetFog to Lua under the global library FogSetter. Register builds
/// the table with its single entry, and the callback converts four Lua stack arguments before
/// forwarding them.
/// </summary>
public class Framework_FogSetterWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("FogSetter");
		L.RegFunction("SetFog", SetFog);
		L.EndStaticLibs();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetFog(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			// Lua numbers arrive as doubles, and the cast truncates toward zero, so 3.9 becomes 3
			// before SetFog sees it.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			System.Single arg2 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Single arg3 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			Framework.FogSetter.SetFog(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
