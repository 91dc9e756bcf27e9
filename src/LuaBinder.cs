using LuaInterface;

/// <summary>
/// Registers the wraps with a Lua state, the global module first, then Framework. Static
/// libraries sit in the global module, so scripts call them as Lib.Func(...); classes sit in the
/// module of their namespace, so scripts reach them as Framework.Class.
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
        L.BeginModule("Framework");
        Framework_ResourceWrap.Register(L);
        Framework_Singleton_ResourceCacheWrap.Register(L);
        Framework_ResourceCacheWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
