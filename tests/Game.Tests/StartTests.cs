using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

public class StartTests
{
    private static GameMain Start(string dataFolder)
    {
        GameMain main = TestGame.Start(dataFolder);
        EngineLoop.RunFrame(1f / 30f);
        return main;
    }

    [Fact]
    public void GameMainRunsMainWithTheBindingsAndSettings()
    {
        GameMain main = Start(TestGame.Data("Lua/Main.lua", @"
            require 'setup'
            function Main()
                FogSetter.SetFog(1, '#FF0000', GeometryUtil.AddAngle(350, 20), fogEnd)
            end", "Lua/setup.lua", "fogEnd = 30", GameMain.RESOURCE_LOAD_MODE_FILE, "isLuaBundle=1;resLoadMode=1;"));

        Assert.True(RenderSettings.fog);
        Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
        Assert.Equal(10f, RenderSettings.fogStartDistance);
        Assert.Equal(30f, RenderSettings.fogEndDistance);
        Assert.Equal(new Color(1, 0, 0, 1), RenderSettings.fogColor);
        Assert.True(main.resourceLoadMode.isLuaBundle);
        Assert.Equal(1, (int)main.resourceLoadMode.resLoadMode);

        EngineLoop.Shutdown();
        Assert.Null(main.luaState);
    }

    [Fact]
    public void AFailingMainIsLoggedAndTheFramesGoOn()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Start(TestGame.Data("Lua/Main.lua", "function Main() GeometryUtil.GetSize(1, 2, 3) end"));
            EngineLoop.RunFrame(1f / 30f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("invalid arguments to method: Framework.GeometryUtil.GetSize", output.ToString());
        Assert.Equal(2, Time.frameCount);
    }

    private class Holder
    {
        public string name = "first";
        public Holder other;
    }

    private static int GetName(IntPtr L)
    {
        ToLua.Push(L, ((Holder)ToLua.CheckObject(L, 1, typeof(Holder))).name);
        return 1;
    }

    private static int GetOther(IntPtr L)
    {
        ToLua.Push(L, ((Holder)ToLua.CheckObject(L, 1, typeof(Holder))).other);
        return 1;
    }

    private static int SetOther(IntPtr L)
    {
        ((Holder)ToLua.CheckObject(L, 1, typeof(Holder))).other = (Holder)ToLua.CheckObject(L, 2, typeof(Holder));
        return 0;
    }

    private static int Create(IntPtr L)
    {
        ToLua.PushObject(L, new Holder());
        return 1;
    }

    [Fact]
    public void LuaCallsReportWrapErrorsReadOnlyFieldsAndKeepObjectIdentity()
    {
        var L = new LuaState();
        LuaBinder.Bind(L);
        L.BeginModule(null);
        L.BeginClass(typeof(Holder), typeof(object), "Holder");
        L.RegFunction("New", Create);
        L.RegVar("name", GetName, null);
        L.RegVar("other", GetOther, SetOther);
        L.EndClass();
        L.EndModule();
        L.Start();
        L.DoString(@"
            local ok, err = pcall(GeometryUtil.GetSize, 1, 2, 3)
            assert(err == 'invalid arguments to method: Framework.GeometryUtil.GetSize', err)
            ok, err = pcall(GeometryUtil.AddAngle, 'x', 2)
            assert(not ok and err:find('number expected'), err)
            ok, err = pcall(GeometryUtil.IsFloatEqual, 1)
            assert(not ok and err:find('arguments'), err)

            local a, b = Holder.New(), Holder.New()
            assert(a.name == 'first')
            ok, err = pcall(function() a.name = 'second' end)
            assert(not ok and err:find('read%-only'), err)
            ok, err = pcall(function() a.missing = 1 end)
            assert(not ok and err:find('does not exist'), err)
            a.other = b
            assert(a.other == b and a.other ~= a and rawequal(a.other, b))
            ok, err = pcall(function() a.other = 5 end)
            assert(not ok and err:find('expected'), err)");
        L.Dispose();
    }
}
