// Stand-in for the Umeng analytics SDK's static Umeng.Analytics. Plain: it records each call with
// its arguments in `calls`, nothing more.
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> calls = new List<string>();

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("StartWithAppKeyAndChannelId", appKey, channelId); }
        public static void Event(string eventId) { Record("Event", eventId); }
        public static void Event(string eventId, string label) { Record("Event", eventId, label); }
        public static void PageBegin(string pageName) { Record("PageBegin", pageName); }
        public static void PageEnd(string pageName) { Record("PageEnd", pageName); }

        private static void Record(string method, params string[] args)
        {
            calls.Add(method + "(" + string.Join(", ", args) + ")");
        }
    }
}
