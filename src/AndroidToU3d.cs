/*
 * Receives string callbacks from the Android side on a GameObject that persists across scenes, and
 * forwards each one to the matching singleton manager. Login results go to WXSdkMgr as numeric
 * codes, share data goes to ShareInstallSdkMgr, and reward-video close or failure goes to
 * TopOnSdkMgr.
 */
using UnityEngine;
/// <summary>
/// 安卓接收消息
/// </summary>
public class AndroidToU3d : MonoBehaviour
{
	private static bool _inited = false;
	public static void Init()
	{
		// The static flag stops repeated Init calls from creating a second receiver object.
		// DontDestroyOnLoad keeps the single object alive through scene changes.
		if (_inited) return;
		_inited = true;
		GameObject go = new GameObject("AndroidToU3d");
		go.AddComponent<AndroidToU3d>();
		GameObject.DontDestroyOnLoad(go);
	}	

	public void OnWXLoginSuccess(string code)
	{
		Debug.Log("OnWXLogin..........." + code);
		// Success passes code 0 with the received code string. Refuse, cancel and error pass 1, 2
		// and 3 with null.
		WXSdkMgr.Instance.OnLoginReturn(0,code);		
	}

	public void OnWXLoginRefuse()
	{
		Debug.Log("OnWXLoginRefuse...........");
		WXSdkMgr.Instance.OnLoginReturn(1,null);	
	}

	public void OnWXLoginCancle()
	{
		Debug.Log("OnWXLoginCancle...........");
		WXSdkMgr.Instance.OnLoginReturn(2,null);
	}

	public void OnWXLoginError()
	{
		Debug.Log("OnWXLoginError...........");
		WXSdkMgr.Instance.OnLoginReturn(3,null);
	}

	public void OnReturnShareUserId(string userId)
	{
		Debug.Log("OnReturnShareInstallParams..........." + userId);
		ShareInstallSdkMgr.Instance.OnReturnShareUserId(userId);
	}

	public void OnReturnShareChannel(string channel)
	{
		Debug.Log("OnReturnShareChannel..........." + channel);
		ShareInstallSdkMgr.Instance.OnReturnShareChannel(channel);
	}
	public void OnCloseTopOnRewardVideo(string result)
	{
		Debug.Log("OnCloseTopOnRewardVideo..........." + result);
		// Only the exact string "1" counts as a completed video. Any other value, including null,
		// reports false.
		bool isCompleted = result == "1";
		TopOnSdkMgr.Instance.OnRewardVideoClose(isCompleted);
	}

	public void OnFailTopOnRewardVideo(string code)
	{
		Debug.Log("OnFailTopOnRewardVideo..........." + code);
		TopOnSdkMgr.Instance.OnPlayVideoError(code);
	}
}
