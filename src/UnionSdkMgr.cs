using UnityEngine;

public class UnionSdkMgr
{
public static UnionSdkMgr Instance
{
    get
    {
        if (_instance == null)
        {
            _instance = new UnionSdkMgr();
        }
        return _instance;
    }
}

public void Init(string codeId, string userId = "userId", string rewardName = "元宝", int rewardAmount = 1)
{
    if (_inited)
    {
        return;
    }
    _inited = true;

#if UNITY_ANDROID
    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    activity.Call("initUnion");
#endif

    _adNative = ByteDance.Union.SDK.CreateAdNative();
    _rewardVideoAd = CreateRewardVideo(codeId, userId, rewardName, rewardAmount);
}

public void SetRewardVideoCloseHandler(LuaInterface.LuaFunction luaHandler, LuaInterface.LuaTable luaTarget = null)
{
    _rewardVideoCloseHandler = luaHandler;
    _rewardVideoCloseTarget = luaTarget;
}

public void ShowRewardVideo(int adId)
{
    _adId = adId;

    if (isShowAd)
    {
        _rewardVideoAd.Show();
    }
    else
    {
        _rewardVideoAd.isComplete = true;
        OnRewardVideoClose(_rewardVideoAd);
    }
}
private CustomRewardVideoAd CreateRewardVideo(string codeId, string userId, string rewardName, int rewardAmount)
{
    CustomRewardVideoAd ad = new CustomRewardVideoAd();
    ad.CloseHandler = OnRewardVideoClose;

    ByteDance.Union.AdSlot slot = new ByteDance.Union.AdSlot.Builder()
            .SetCodeId(codeId)
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(750, 1334)
            .SetRewardName(rewardName) //奖励的名称
            .SetRewardAmount(rewardAmount)  //奖励的数量
            .SetUserID(userId) //用户id,必传参数
            .SetMediaExtra("media_extra") //附加参数，可选
            .SetOrientation(ByteDance.Union.AdOrientation.Vertical) //必填参数，期望视频的播放方向：horizontal(水平)或vertical(垂直)
            .Build();
    ad.Init(_adNative, slot);
    ad.Load();

    return ad;
}

private void OnRewardVideoClose(CustomRewardVideoAd rewardVideoAd)
{
    var now = Time.realtimeSinceStartup;
    if (now - _lastCloseTime < 3)
    {
        return;
    }
    _lastCloseTime = now;

    if (null == _rewardVideoCloseHandler)
    {
        return;
    }

    if (null != _rewardVideoCloseTarget)
    {
        _rewardVideoCloseHandler.Call(_rewardVideoCloseTarget, rewardVideoAd.isComplete, _adId);
    }
    else
    {
        _rewardVideoCloseHandler.Call(rewardVideoAd.isComplete, _adId);
    }
}

public bool isShowAd
{
    get
    {
        return CSGameUtil.GetPackType() != 0;
    }
}

private bool _inited = false;
private ByteDance.Union.AdNative _adNative;
private LuaInterface.LuaFunction _rewardVideoCloseHandler;
private LuaInterface.LuaTable _rewardVideoCloseTarget;
private CustomRewardVideoAd _rewardVideoAd;
private int _adId;
private float _lastCloseTime;

private static UnionSdkMgr _instance;
}
