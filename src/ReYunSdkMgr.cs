/*
 * Thin lazily created singleton that passes each call straight to the matching Tracking.Instance
 * method with unchanged arguments; only Init writes a log line.
 */
using UnityEngine;

public class ReYunSdkMgr
{
    private static ReYunSdkMgr _instance;
    public static ReYunSdkMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ReYunSdkMgr();
            }
            return _instance;
        }
    }

    public void Init(string appkey, string channelId)
    {
        // The app key and channel id are written to the log as given before being passed on.
        Debug.Log("ReYunSdkMgr...................Init appkey=" + appkey + " channelId=" + channelId);
        Tracking.Instance.init(appkey, channelId);
    }

    public void Register(string accountId)
    {
        Tracking.Instance.register(accountId);
    }

    public void Login(string accountId)
    {
        Tracking.Instance.login(accountId);
    }

    public void Setryzf(string transactionId, string ryzfType, string currencyType, float currencyAmount)
    {
        Tracking.Instance.setryzf(transactionId, ryzfType, currencyType, currencyAmount);
    }

    public void SetEvent(string eventName)
    {
        Tracking.Instance.setEvent(eventName);
    }

    public void SetOrder(string transactionId, string currencyType, float currencyAmount)
    {
        // SetOrder forwards to Tracking's setDD, so the name differs between the two layers.
        Tracking.Instance.setDD(transactionId, currencyType, currencyAmount);
    }
}
