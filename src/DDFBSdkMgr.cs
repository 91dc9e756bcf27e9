/*
 * Lazily created singleton that, when isOpen is true, asks the current Unity Android activity to
 * run initZTYSDK. GameSdk.Init sets isOpen, so it must run before Init or nothing happens.
 */
using UnityEngine;

/// <summary>
/// DDFB SDK管理
/// </summary>
public class DDFBSdkMgr
{
    private static DDFBSdkMgr _instance;
    public static DDFBSdkMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DDFBSdkMgr();
            }
            return _instance;
        }
    }
    public bool isOpen;

    public void Init()
    {
        if(!isOpen)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("initZTYSDK");
    }
}
