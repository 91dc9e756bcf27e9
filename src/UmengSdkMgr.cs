/*
 * Shared, lazily created instance that forwards analytics start-up, event and page calls directly
 * to Umeng.Analytics and keeps no state of its own.
 */
using UnityEngine;

public class UmengSdkMgr
{
    private static UmengSdkMgr _instance;
    
    public UmengSdkMgr(){}
    
    public static UmengSdkMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UmengSdkMgr();
            }
            return _instance;
        }
    }
    #region Base
    public void Init(string appKey, string channelId)
    {
        // The app key and channel id are passed to Umeng unchanged, with no checks here.
        Umeng.Analytics.StartWithAppKeyAndChannelId(appKey, channelId);
    }
    public void Event(string eventId)
    {
        Umeng.Analytics.Event(eventId);
    }
    public void Event(string eventId, string label)
    {
        Umeng.Analytics.Event(eventId, label);
    }
    /// <summary>
    /// 页面统计
    /// </summary>
    /// <param name="pageName"></param>
    public void PageBegin(string pageName)
    {
        // Pair with PageEnd using the same pageName.
        Umeng.Analytics.PageBegin(pageName);
    }
    /// <summary>
    /// 页面统计
    /// </summary>
    /// <param name="pageName"></param>
    public void PageEnd(string pageName)
    {
        Umeng.Analytics.PageEnd(pageName);
    }
    #endregion
}
