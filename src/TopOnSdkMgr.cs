/*
 * Lazily created singleton that starts and shows reward videos through the Android activity. Each
 * close is reported to one Lua callback together with the ad id of the last show request. When
 * CSGameUtil.GetPackType() returns 0, no video is shown and the close is reported at once as
 * completed.
 */
using UnityEngine;
using LuaInterface;

/// <summary>
/// 广告SDK管理
/// </summary>
public class TopOnSdkMgr
{
	private LuaFunction _rewardVideoCloseHandler;
	private LuaTable _rewardVideoCloseTarget;	

	private int _adId;
	private float _lastCloseTime;	

	private static TopOnSdkMgr _instance;
	public static TopOnSdkMgr Instance
	{
		get
		{
			if (_instance == null) {
				_instance = new TopOnSdkMgr();
			}
			return _instance;
		}		
	}
	/// <summary>
	/// 是否显示广告
	/// </summary>
	public bool isShowAd
	{
		get
		{
			if (CSGameUtil.GetPackType() == 0) return false;
			return true;
		} 
	}
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init(string placementId)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("initTopOn",new object[]{placementId});
	}

	public void SetRewardVideoCloseHandler(LuaFunction luaHandler, LuaTable luaTarget = null)
	{
		this._rewardVideoCloseHandler = luaHandler;
		this._rewardVideoCloseTarget = luaTarget;
	}

	public void ShowRewardVideo(int adId)
	{
		// Kept for the close callback. A second show before the first closes overwrites it.
		this._adId = adId;
		Debug.Log("ShowRewardVideo...............");
		if (!isShowAd) 
		{
			OnRewardVideoClose(true);
		}
		else
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("showTopOnRewardVideo");
		}
	}

	//-----------------notice -----------------

	public void OnRewardVideoClose(bool isComplete)
	{
		// Closes within 3 seconds of the last accepted one are dropped, and dropping one does not
		// update the timestamp. _lastCloseTime starts at 0, so a close in the first 3 seconds
		// after startup is dropped too.
		if(Time.realtimeSinceStartup - _lastCloseTime < (3f))
		{
			return;
		}
		_lastCloseTime = Time.realtimeSinceStartup;
		if (null == this._rewardVideoCloseHandler) 
		{
			return;
		}
		if (null != this._rewardVideoCloseTarget) {
			this._rewardVideoCloseHandler.Call(this._rewardVideoCloseTarget, isComplete,this._adId);
		} 
		else 
		{
			this._rewardVideoCloseHandler.Call (isComplete ,this._adId);
		}
	}

	public void OnPlayVideoError(string code)
	{
		
	}
}
