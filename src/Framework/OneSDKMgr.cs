using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace Framework
{
    public class OneSDKMgr
    {
        private static string clazz = "com.nortevex.wrap.OneSDKWrap";

        /// <summary>
        /// properties is passed as an already-encoded JSON string, "{}" when there are none. The
        /// call goes to the Java wrapper's static sensorsTrack.
        /// </summary>
        public static void sensorsTrack(String eventId, String properties="{}", bool isFlush=true)
        {
            string method = "sensorsTrack";

            Dictionary<string, object> map = new Dictionary<string, object>();
            map.Add("eventId", eventId);
            map.Add("properties", properties);
            map.Add("isFlush", isFlush);

            string param = JsonUtility.ToJson(map);


            NativeMgr.Instance.CallStatic(clazz, method, param);
        }
    }
}
