using System;
using System.IO;
using ByteDance.Union;
using LuaInterface;
using UnityEngine;
using Xunit;

public class SdkTests
{
    /// <summary>
    /// Starts the program with a Main.lua whose Hear(...) notes every call it gets; Heard() returns
    /// the notes so far ("arg,arg" per call, calls apart by spaces) and clears them.
    /// </summary>
    private static GameMain Start()
    {
        GameMain main = TestGame.Start(TestGame.Data("Lua/Main.lua", @"
            local heard = {}
            function Hear(...)
                local args = {}
                for i = 1, select('#', ...) do args[i] = tostring((select(i, ...))) end
                heard[#heard + 1] = table.concat(args, ',')
            end
            function Heard()
                local s = table.concat(heard, ' ')
                heard = {}
                return s
            end
            function Main() end"));
        EngineLoop.RunFrame(0.1f);
        return main;
    }

    private static string Heard(GameMain main)
    {
        return main.luaState.GetFunction("Heard").Invoke<int, string>(0);
    }

    private static void Seconds(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds * 10); i++)
        {
            EngineLoop.RunFrame(0.1f);
        }
    }

    [Fact]
    public void ARewardedVideoOnTheUnionPathIsCompleteOnlyWhenPlayedToTheEnd()
    {
        GameMain main = Start();
        AdNetworkStandIn.video = AdNetworkStandIn.Video.None;
        AdSdkMgr ads = AdSdkMgr.Instance;
        ads.InitUnion("code-1");
        ads.SetRewardVideoCloseHandler(main.luaState.GetFunction("Hear"));

        // No ad: the load fails and the show waits for a later load; nothing is granted.
        ads.ShowRewardVideo(7);
        Seconds(1);
        Assert.Equal("", Heard(main));

        // A second show within 4 s is dropped, though the network now has a video.
        AdNetworkStandIn.video = AdNetworkStandIn.Video.PlayedToEnd;
        ads.ShowRewardVideo(8);
        Seconds(3);
        Assert.Equal("", Heard(main));

        ads.ShowRewardVideo(9);
        Seconds(1);
        Assert.Equal("true,9", Heard(main));

        // The video preloaded after that close is closed early this time.
        AdNetworkStandIn.video = AdNetworkStandIn.Video.ClosedEarly;
        Seconds(4);
        ads.ShowRewardVideo(10);
        Seconds(1);
        Assert.Equal("false,10", Heard(main));
        AdNetworkStandIn.video = AdNetworkStandIn.Video.None;
    }

    [Fact]
    public void NativeMessagesToAndroidToU3dReachTheManagersAndTheirLuaHandlers()
    {
        GameMain main = Start();
        LuaFunction hear = main.luaState.GetFunction("Hear");
        GameSdk.Init(false);
        AndroidToU3d receiver = GameObject.Find("AndroidToU3d").GetComponent<AndroidToU3d>();

        // DDFB is started only when GameSdk.Init opened it; its Java call needs a device.
        DDFBSdkMgr.Instance.Init();
        GameSdk.Init(true);
        Assert.ThrowsAny<Exception>(() => DDFBSdkMgr.Instance.Init());

        WXSdkMgr.Instance.SetLoginHandler(hear);
        WXSdkMgr.Instance.Login();
        receiver.OnWXLoginSuccess("wx-code");
        receiver.OnWXLoginCancle();
        Assert.Equal("0,wx-code 2,nil", Heard(main));

        // The request itself fails off-device, after the handler is kept.
        Assert.ThrowsAny<Exception>(() => ShareInstallSdkMgr.Instance.GetInstallParams(hear));
        receiver.OnReturnShareUserId("42");
        receiver.OnReturnShareChannel("store");
        Assert.Equal("store,42", Heard(main));

        TopOnSdkMgr.Instance.SetRewardVideoCloseHandler(hear);
        Assert.ThrowsAny<Exception>(() => TopOnSdkMgr.Instance.ShowRewardVideo(5));
        receiver.OnCloseTopOnRewardVideo("1");
        Seconds(3);
        receiver.OnCloseTopOnRewardVideo("1");
        receiver.OnCloseTopOnRewardVideo("1");
        Seconds(3.5f);
        receiver.OnCloseTopOnRewardVideo("true");
        Assert.Equal("true,5 false,5", Heard(main));
    }

    [Fact]
    public void AnalyticsCallsReachTheirSdks()
    {
        Tracking.Instance.calls.Clear();
        Umeng.Analytics.calls.Clear();
        ReYunSdkMgr.Instance.Init("re-key", "ch-1");
        ReYunSdkMgr.Instance.SetEvent("level_up");
        ReYunSdkMgr.Instance.SetOrder("tx-1", "CNY", 6.5f);
        UmengSdkMgr.Instance.Init("um-key", "ch-1");
        UmengSdkMgr.Instance.Event("shop", "open");
        UmengSdkMgr.Instance.PageBegin("bag");

        Assert.Equal(new[] { "init(re-key, ch-1)", "setEvent(level_up)", "setDD(tx-1, CNY, 6.5)" }, Tracking.Instance.calls);
        Assert.Equal(new[] { "StartWithAppKeyAndChannelId(um-key, ch-1)", "Event(shop, open)", "PageBegin(bag)" }, Umeng.Analytics.calls);
    }
}
