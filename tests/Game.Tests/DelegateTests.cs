using System;
using System.Collections;
using System.IO;
using Framework;
using LuaInterface;
using UnityEngine;
using Xunit;

public class DelegateTests
{
    /// <summary>
    /// Starts GameMain on a data folder holding the given files (path, then text) and runs frames.
    /// Main.lua gets Got(key), which gives back got[key]. Resource names differ between tests, as
    /// the caches live on between them.
    /// </summary>
    private static GameMain Start(params string[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-dlg-" + Guid.NewGuid().ToString("N"));
        for (int i = 0; i < files.Length; i += 2)
        {
            string path = Path.Combine(dir, files[i]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, files[i] == "Lua/Main.lua" ? "got = {}\nfunction Got(k) return got[k] end\n" + files[i + 1] : files[i + 1]);
        }
        EngineLoop.Reset();
        EngineLoop.SetPaths(dir);
        GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
        Frames(20);
        return main;
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.RunFrame(0.05f);
        }
    }

    private static object Got(GameMain main, string key)
    {
        return main.luaState.GetFunction("Got").Invoke<string, object>(key);
    }

    [Fact]
    public void LuaFunctionsPassedAsDelegatesAreCalledBackWithTheAssetAndTheResource()
    {
        GameMain main = Start(
            "ResourceLoadMode.txt", "resLoadMode=1;",
            "StreamingAssets/dlgmain.ab", @"{""assets"": [{""name"": ""assetbundlemanifest"", ""type"": ""manifest"", ""bundles"": [{""name"": ""dlgnote.txt.ab""}]}]}",
            "StreamingAssets/dlgnote.txt.ab", @"{""assets"": [{""name"": ""dlgnote.txt"", ""type"": ""text"", ""text"": ""Hello""}]}",
            "Lua/Main.lua", @"
                function Main()
                    local cache = Framework.ResourceCache.Instance
                    cache:LoadMainManifest('dlgmain', function(ok)
                        cache:GetResource('dlgnote.txt', function(res)
                            got.res = res
                            cache:GetAssetAsync(res, function(asset) got.asset = asset end)
                            got.preload = res:PreloadAssetBundleAsset(function(r) got.preloaded = r end)
                        end)
                    end)
                end");

        Assert.Equal("Hello", ((TextAsset)Got(main, "asset")).text);
        main.StartCoroutine((IEnumerator)Got(main, "preload"));
        Frames(5);
        Assert.Same(ResourceCache.Instance.GetResourceNoLoadIfNotExists("dlgnote.txt"), Got(main, "preloaded"));
    }

    [Fact]
    public void OneLuaFunctionGivesOneCachedDelegateThatRemoveDelegateTakesOff()
    {
        GameMain main = Start("Lua/Main.lua", @"
            got.calls = 0
            function OnAsset(o) got.calls = got.calls + 1 end
            function OnOther(o) got.calls = got.calls + 10 end
            function Main() end");
        Type type = typeof(Action<UnityEngine.Object>);
        LuaFunction onAsset = main.luaState.GetFunction("OnAsset");
        var first = (Action<UnityEngine.Object>)DelegateFactory.CreateDelegate(type, onAsset);
        var second = (Action<UnityEngine.Object>)DelegateFactory.CreateDelegate(type, onAsset);
        Assert.Same(first.Target, second.Target);
        Assert.Equal(first, second);

        int csCalls = 0;
        Action<UnityEngine.Object> multi = o => csCalls++;
        multi += first;
        multi(null);
        multi = (Action<UnityEngine.Object>)DelegateFactory.RemoveDelegate(multi, onAsset);
        multi(null);
        LuaFunction onOther = main.luaState.GetFunction("OnOther");
        multi += (Action<UnityEngine.Object>)DelegateFactory.CreateDelegate(type, onOther);
        multi = (Action<UnityEngine.Object>)DelegateFactory.RemoveDelegate(multi, DelegateFactory.CreateDelegate(type, onOther));
        multi(null);
        Assert.Equal(3, csCalls);
        Assert.Equal(1.0, Got(main, "calls"));
    }

    [Fact]
    public void ACSharpDelegateGoesToLuaAndBackAndPicksTheDelegateOverload()
    {
        GameMain main = Start(
            "StreamingAssets/dlghello.txt", "hi",
            "Lua/Main.lua", @"
                function Keep(d) got.kept = d end
                function Main() end");
        Resource fromCs = null;
        ResourceListener.CompleteHandler handler = res => fromCs = res;
        main.luaState.GetFunction("Keep").Call(handler);
        Assert.Same(handler, main.luaState.GetFunction("Got").Invoke<string, ResourceListener.CompleteHandler>("kept"));

        main.luaState.DoString(@"
            local cache = Framework.ResourceCache.Instance
            cache:GetResource('dlghello.txt', got.kept)
            cache:GetResource('dlghello.txt', function(res) got.fromLua = res end)");
        Frames(5);
        Assert.True(fromCs.IsSuccess);
        Assert.Same(fromCs, Got(main, "fromLua"));
    }
}
