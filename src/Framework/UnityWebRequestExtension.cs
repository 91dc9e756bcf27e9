using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace Framework
{
    public static class UnityWebRequestExtension
    {
        /// <summary>
        /// Sends the request and waits, frame by frame, until it is done or timeout seconds of real
        /// time have passed; then it is aborted, so isDone holds and isNetworkError tells the timeout.
        /// </summary>
        public static IEnumerator SendWebRequestWithTimeout(this UnityWebRequest www, float timeout)
        {
            float start = Time.realtimeSinceStartup;
            www.SendWebRequest();
            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup - start >= timeout)
                {
                    www.Abort();
                    yield break;
                }
                yield return null;
            }
        }
    }
}
