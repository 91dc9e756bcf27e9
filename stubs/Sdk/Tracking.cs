// Stand-in for the ReYun tracking SDK's Tracking singleton (analytics). Plain: it records each call
// with its arguments in `calls`, nothing more.
using System.Collections.Generic;
using System.Globalization;

public sealed class Tracking
{
    public static readonly Tracking Instance = new Tracking();

    public readonly List<string> calls = new List<string>();

    private Tracking()
    {
    }

    public void init(string appKey, string channelId) { Record("init", appKey, channelId); }
    public void register(string accountId) { Record("register", accountId); }
    public void login(string accountId) { Record("login", accountId); }
    public void setEvent(string eventName) { Record("setEvent", eventName); }

    public void setryzf(string transactionId, string paymentType, string currencyType, float currencyAmount)
    {
        Record("setryzf", transactionId, paymentType, currencyType, currencyAmount.ToString(CultureInfo.InvariantCulture));
    }

    public void setDD(string transactionId, string currencyType, float currencyAmount)
    {
        Record("setDD", transactionId, currencyType, currencyAmount.ToString(CultureInfo.InvariantCulture));
    }

    private void Record(string method, params string[] args)
    {
        // Nothing is sent here, unlike the SDK, which reports each call to its servers.
        calls.Add(method + "(" + string.Join(", ", args) + ")");
    }
}
