using LuaInterface;
using UnityEngine;

public class WXSdkMgr
{
    public static WXSdkMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WXSdkMgr();
            }
            return _instance;
        }
    }

    public void SetLoginHandler(LuaFunction luaHandler, LuaTable luaTarget = null)
    {
        _loginHandler = luaHandler;
        _loginTarget = luaTarget;
    }

    [NoToLua]
    public void OnLoginReturn(int result, string code)
    {
        if (null == _loginHandler)
        {
            return;
        }

        if (null != _loginTarget)
        {
            _loginHandler.Call(_loginTarget, result, code);
        }
        else
        {
            _loginHandler.Call(result, code);
        }
    }

    public void Login()
    {
#if UNITY_ANDROID
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("loginWX");
#endif
    }

    public void Share(int flag, string url, string title, string description)
    {
        Debug.Log("unity share....................");

#if UNITY_ANDROID
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("shareToWX", flag, url, title, description);
#endif
    }

    private LuaFunction _loginHandler;
    private LuaTable _loginTarget;

    private static WXSdkMgr _instance;
}
