/*
 * Routes reward-video calls to UnionSdkMgr or TopOnSdkMgr, whichever Init method ran last, through
 * a lazily created singleton. ShowRewardVideo also drops requests that arrive within 4 seconds of
 * the last accepted one.
 */
using UnityEngine;
using LuaInterface;

/// <summary>
/// 广告SDK管理器
/// </summary>
public class AdSdkMgr
{
	private static AdSdkMgr _instance;
	public static AdSdkMgr Instance
	{
		get
		{
			if (_instance == null) {
				_instance = new AdSdkMgr();
			}
			return _instance;
		}		
	}

	private enum SDKType
	{
		Union,
		TopOn,
	}

	/// <summary>
	/// Defaults to Union, the enum's first value, so handler and show calls reach UnionSdkMgr until
	/// InitTopOn is called.
	/// </summary>
	private SDKType sdkType;
	private float _lastShowTime = (0 - 2 * 2f);

	public void InitUnion(string codeId,string userId = "userId",string rewardName = "元宝",int rewardAmount = 1)
	{
		Debug.Log("InitUnion..............................");
		UnionSdkMgr.Instance.Init(codeId,userId,rewardName,rewardAmount);
		this.sdkType = SDKType.Union;
	}

	public void InitTopOn(string placementId)
	{
		Debug.Log("InitTopOn..............................");
		TopOnSdkMgr.Instance.Init(placementId);
		this.sdkType = SDKType.TopOn;
	}

	public void SetRewardVideoCloseHandler(LuaFunction luaHandler, LuaTable luaTarget = null)
	{
		if (this.sdkType == SDKType.Union) {
			UnionSdkMgr.Instance.SetRewardVideoCloseHandler(luaHandler,luaTarget);
		} else {
			TopOnSdkMgr.Instance.SetRewardVideoCloseHandler(luaHandler,luaTarget);
		}		
	}

	public void ShowRewardVideo(int adId)
	{
		// Ignored requests do not move _lastShowTime. With its start value of -4, the first call
		// passes. Of calls at 10.0 s and 12.5 s only the first is kept, and a call at 14.1 s
		// passes again.
		if (Time.realtimeSinceStartup - _lastShowTime < (2 * 2f) )
		{
		    return;
		}
	    _lastShowTime = Time.realtimeSinceStartup;
		if (this.sdkType == SDKType.Union) {
			UnionSdkMgr.Instance.ShowRewardVideo(adId);
		} else {
			TopOnSdkMgr.Instance.ShowRewardVideo(adId);
		}
	}
}
