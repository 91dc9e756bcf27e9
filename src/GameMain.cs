using System.IO;
using Framework;
using LuaInterface;
using UnityEngine;

/// <summary>
/// The game's start, held by the first scene: reads the settings from the data folder, starts the
/// Lua state with the bindings and the delegate factory, sets up ResourceCache.Instance by the load
/// mode settings (its loaders hang on this object) and runs Main() of Lua/Main.lua. Everything else
/// is started from Lua or by the engine.
/// </summary>
public class GameMain : MonoBehaviour
{
    public const string RESOURCE_LOAD_MODE_FILE = "ResourceLoadMode.txt";
    public const string GAME_CONST_FILE = "GameConst.txt";

    public ResourceLoadModeParser resourceLoadMode = new ResourceLoadModeParser();
    public GameConstParser gameConst = new GameConstParser();

    public LuaState luaState { get; private set; }

    void Awake()
    {
        resourceLoadMode.Parse(ReadSetting(RESOURCE_LOAD_MODE_FILE));
        gameConst.Parse(ReadSetting(GAME_CONST_FILE));

        luaState = new LuaState();
        LuaBinder.Bind(luaState);
        DelegateFactory.Init();
        luaState.Start();
        ResourceCache.Instance.Init(gameObject, resourceLoadMode.resLoadMode);
        ResourceCache.Instance.isLuaBundle = resourceLoadMode.isLuaBundle;
        luaState.DoFile("Main.lua");
        LuaFunction main = luaState.GetFunction("Main");
        main.Call();
        main.Dispose();
    }

    /// <summary>
    /// A missing settings file leaves every setting at its default.
    /// </summary>
    private static string ReadSetting(string fileName)
    {
        string path = Path.Combine(Application.dataPath, fileName);
        return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
    }

    void OnApplicationQuit()
    {
        if (luaState != null)
        {
            luaState.Dispose();
            luaState = null;
        }
    }
}
