/*
 * Starts GameMain on temporary data folders and checks three things: Main.lua runs with the bound
 * C# types and the resource-load settings file, an error in Main is logged while frames go on, and
 * bound methods raise Lua errors for bad arguments.
 */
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
        // setup.lua runs through require before Main, so fogEnd is a global when Main is called;
        // AddAngle(350, 20) wraps to 10, which the assertions then expect as the fog start
        // distance.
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

        // Once the loop is shut down, GameMain no longer holds a Lua state.
        EngineLoop.Shutdown();
        Assert.Null(main.luaState);
    }

    [Fact]
    public void AFailingMainIsLoggedAndTheFramesGoOn()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to read the logged Lua error, and the finally block restores
        // it even if a frame throws.
        Console.SetOut(output);
        try
        {
            Start(TestGame.Data("Lua/Main.lua", "function Main() error('Main failed') end"));
            EngineLoop.RunFrame(1f / 30f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Main failed", output.ToString());
        // Two frames ran, the one in Start and the extra one, so the failing Main did not stop the
        // loop.
        Assert.Equal(2, Time.frameCount);
    }

    [Fact]
    public void LuaCallsReportWrapErrors()
    {
        var L = new LuaState();
        LuaBinder.Bind(L);
        L.Start();
        // Each pcall hits one error path: the wrong argument count for GetSize, a string where
        // AddAngle expects a number, and too few arguments for IsFloatEqual.
        L.DoString(@"
            local ok, err = pcall(GeometryUtil.GetSize, 1, 2, 3)
            assert(err == 'invalid arguments to method: Framework.GeometryUtil.GetSize', err)
            ok, err = pcall(GeometryUtil.AddAngle, 'x', 2)
            assert(not ok and err:find('number expected'), err)
            ok, err = pcall(GeometryUtil.IsFloatEqual, 1)
            assert(not ok and err:find('arguments'), err)");
        L.Dispose();
    }
}
