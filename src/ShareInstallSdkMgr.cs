/*
 * Lazily created singleton that requests share-install data from the Android activity and hands it
 * to a Lua callback. GetInstallParams stores the callback and starts the request. AndroidToU3d
 * then delivers the inviter id and the channel as separate messages. Only the channel message
 * invokes the callback, passing the channel and whatever inviter id is stored at that moment.
 */
using UnityEngine;
using LuaInterface;

/// <summary>
/// ShareInstall SDK管理
/// </summary>
public class ShareInstallSdkMgr
{
	private LuaFunction _paramsHandler;
	private LuaTable _paramsHandlerTarget;
	private string channel;
	/// <summary>
	/// Starts empty rather than null, so a channel that arrives before any user id passes an empty
	/// string.
	/// </summary>
	private string inviterId = string.Empty;
	private static ShareInstallSdkMgr _instance;
	public static ShareInstallSdkMgr Instance {
		get
		{
			if (_instance == null) 
			{
				_instance = new ShareInstallSdkMgr ();
			}
			return _instance;
		}
	}

	public void ReportRegister()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("reportRegister");
	}

	public void GetInstallParams(LuaFunction luaHandler, LuaTable luaTarget = null )
	{
		Debug.Log ("unity GetInstallParams..........");
		this._paramsHandler = luaHandler;
		this._paramsHandlerTarget = luaTarget;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("getShareInstallParams");
	}

	[NoToLua]
	public void OnReturnShareUserId(string inviterId)
	{
		this.inviterId = inviterId;
	}

	[NoToLua]
	public void OnReturnShareChannel(string channel)
	{
		this.channel = channel;
		if (null == this._paramsHandler) 
		{
			return;
		}
		if (null != this._paramsHandlerTarget) {
			this._paramsHandler.Call (this._paramsHandlerTarget, channel, inviterId);
		} 
		else 
		{
			this._paramsHandler.Call (channel, inviterId);
		}
	}
}
