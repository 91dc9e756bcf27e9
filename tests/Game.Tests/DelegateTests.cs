/*
 * Lua functions and C# delegates crossing the Lua bridge in both directions. Each test boots
 * GameMain on its own data folder whose Main.lua begins with GotLua, then runs frames so that Main
 * and any asynchronous loads it starts can finish. It then reads back through Got what the Lua
 * callbacks stored. The first test chains Lua callbacks through ResourceCache. The second checks
 * that DelegateFactory reuses one delegate per Lua function, so removal by function works. The
 * third sends a C# delegate into Lua and back into a ResourceCache call.
 */
using System;
using System.Collections;
using Framework;
using LuaInterface;
using UnityEngine;
using Xunit;

public class DelegateTests
{
    /// <summary>
    /// Got(key) gives back got[key] of a Main.lua that starts with this.
    /// </summary>
    private const string GotLua = "got = {}\nfunction Got(k) return got[k] end\n";

    /// <summary>
    /// Starts GameMain on a data folder holding the given files (path, then text) and runs frames.
    /// Resource names differ between tests, as the caches live on between them.
    /// </summary>
    private static GameMain Start(params string[] files)
    {
        GameMain main = TestGame.Start(TestGame.Data(files));
        // Twenty frames give loads started from Main time to complete before any assertion reads
        // their results.
        ResourceTests.Frames(20);
        return main;
    }

    private static object Got(GameMain main, string key)
    {
        // Values come back as plain objects: a Lua number is read as a double, which the
        // comparison with 1.0 further down relies on.
        return main.luaState.GetFunction("Got").Invoke<string, object>(key);
    }

    [Fact]
    public void LuaFunctionsPassedAsDelegatesAreCalledBackWithTheAssetAndTheResource()
    {
        // Main's callbacks nest: the manifest load, then the resource, then its asset. The
        // resource callback also stores an enumerator from PreloadAssetBundleAsset without running
        // it.
        GameMain main = Start(
            "ResourceLoadMode.txt", "resLoadMode=1;",
            "StreamingAssets/dlgmain.ab", @"{""assets"": [{""name"": ""assetbundlemanifest"", ""type"": ""manifest"", ""bundles"": [{""name"": ""dlgnote.txt.ab""}]}]}",
            "StreamingAssets/dlgnote.txt.ab", @"{""assets"": [{""name"": ""dlgnote.txt"", ""type"": ""text"", ""text"": ""Hello""}]}",
            "Lua/Main.lua", GotLua + @"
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
        // The stored enumerator does its work only once it runs as a coroutine; five frames later
        // its callback has received the same Resource the cache holds under that name.
        main.StartCoroutine((IEnumerator)Got(main, "preload"));
        ResourceTests.Frames(5);
        Assert.Same(ResourceCache.Instance.GetResourceNoLoadIfNotExists("dlgnote.txt"), Got(main, "preloaded"));
    }

    [Fact]
    public void OneLuaFunctionGivesOneCachedDelegateThatRemoveDelegateTakesOff()
    {
        GameMain main = Start("Lua/Main.lua", GotLua + @"
            got.calls = 0
            function OnAsset(o) got.calls = got.calls + 1 end
            function OnOther(o) got.calls = got.calls + 10 end
            function Main() end");
        Type type = typeof(Action<UnityEngine.Object>);
        LuaFunction onAsset = main.luaState.GetFunction("OnAsset");
        var first = (Action<UnityEngine.Object>)DelegateFactory.CreateDelegate(type, onAsset);
        var second = (Action<UnityEngine.Object>)DelegateFactory.CreateDelegate(type, onAsset);
        // Both calls for one LuaFunction yield delegates with the same target that are equal to
        // each other, which is what lets RemoveDelegate find the delegate by the function alone.
        Assert.Same(first.Target, second.Target);
        Assert.Equal(first, second);

        int csCalls = 0;
        Action<UnityEngine.Object> multi = o => csCalls++;
        multi += first;
        // Count trace: this call runs the lambda and OnAsset (csCalls 1, calls 1); after the
        // removal, the next call runs only the lambda (csCalls 2).
        multi(null);
        multi = (Action<UnityEngine.Object>)DelegateFactory.RemoveDelegate(multi, onAsset);
        multi(null);
        LuaFunction onOther = main.luaState.GetFunction("OnOther");
        multi += (Action<UnityEngine.Object>)DelegateFactory.CreateDelegate(type, onOther);
        // OnOther is removed through a freshly created delegate, which matches the one added. Had
        // it stayed, calls would have grown by 10 at the third call, the one that brings csCalls
        // to 3.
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
            "Lua/Main.lua", GotLua + @"
                function Keep(d) got.kept = d end
                function Main() end");
        Resource fromCs = null;
        ResourceListener.CompleteHandler handler = res => fromCs = res;
        main.luaState.GetFunction("Keep").Call(handler);
        // The delegate Lua kept comes back as the very same instance, not a wrapper around it.
        Assert.Same(handler, main.luaState.GetFunction("Got").Invoke<string, ResourceListener.CompleteHandler>("kept"));

        // GetResource is called once with the kept C# delegate and once with a Lua function; both
        // resolve to the delegate-taking overload and receive the same Resource.
        main.luaState.DoString(@"
            local cache = Framework.ResourceCache.Instance
            cache:GetResource('dlghello.txt', got.kept)
            cache:GetResource('dlghello.txt', function(res) got.fromLua = res end)");
        ResourceTests.Frames(5);
        Assert.True(fromCs.IsSuccess);
        Assert.Same(fromCs, Got(main, "fromLua"));
    }
}
