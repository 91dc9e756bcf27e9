/*
 * Sends an analytics tracking event to the Java side by packing the event id, a properties string
 * and a flush flag into JSON and calling the static sensorsTrack method through NativeMgr.
 */
using System;
using LuaInterface;
using UnityEngine;

namespace Framework
{
    public class OneSDKMgr
    {
        private static string clazz = "com.nortevex.wrap.OneSDKWrap";

        public static void sensorsTrack(String eventId, String properties="{}", bool isFlush=true)
        {
            string method = "sensorsTrack";

            TrackParam map = new TrackParam();
            map.eventId = eventId;
            // properties is written as a JSON string value, so "{}" appears as "properties":"{}"
            // and is escaped text rather than a nested object.
            map.properties = properties;
            map.isFlush = isFlush;

            string param = JsonUtility.ToJson(map);


            // This uses the throwing variant, so a failed call reaches the caller.
            NativeMgr.Instance.CallStatic(clazz, method, param);
        }

        /// <summary>
        /// JsonUtility writes a Dictionary as "{}", so the call's fields are a serializable class.
        /// </summary>
        [Serializable]
        private class TrackParam
        {
            public string eventId;
            public string properties;
            public bool isFlush;
        }
    }
}
