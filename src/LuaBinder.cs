using LuaInterface;

/// <summary>
/// Registers the wraps with a Lua state, the global module first, then Framework. Static
/// libraries sit in the global module, so scripts call them as Lib.Func(...).
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        L.BeginModule(null);
        Framework_FogSetterWrap.Register(L);
        Framework_GeometryUtilWrap.Register(L);
        Framework_GameObjectUtilWrap.Register(L);
        GoUtilWrap.Register(L);
        L.EndModule();
    }
}
