/*
 * Sends HTTP POST requests with form data as coroutines on a singleton MonoBehaviour and reports
 * each result through a callback taking a success flag and a string. The public methods build or
 * take a WWWForm and start AysnRequestNew. That coroutine passes the response body on success or
 * the error message on failure, then disposes the request. Each request runs in its own coroutine,
 * so several can be in flight at once, and callbacks run on the main thread.
 */
using Framework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LuaInterface;

namespace Framework
{
    public class HttpConnnection : SingletonMonoBehaviour<HttpConnnection>
    {
        /// <summary>
        /// timeout, in seconds, is handed to SendWebRequestWithTimeout. Coroutines stop when this
        /// object is deactivated or destroyed, and the callback is then never called.
        /// </summary>
        public void RequestWithForm(string url, WWWForm form, HttpConnCallback callback = null, float timeout = 10f,
            bool md5 = false)
        {
            StartCoroutine(AysnRequestNew(url, form, callback, timeout));
		}

        public void RequestWithForm(string url, WWWForm form, string header, string headerValue, HttpConnCallback callback,
            float timeout = 10f)
        {
            StartCoroutine(AysnRequestNew(url, form, header, headerValue, callback, timeout));
        }

        public void RequestWithLuaTable(string url, LuaTable lt, HttpConnCallback callback = null, float timeout = 10f)
        {
            WWWForm form = new WWWForm();
            // Every key and value goes through ToString, so Lua numbers and booleans reach the
            // server as their text form.
            foreach (var field in lt.ToDictTable())
            {
                form.AddField(field.Key.ToString(), field.Value.ToString());
            }
            StartCoroutine(AysnRequestNew(url, form, callback, timeout));
        }

        private IEnumerator AysnRequest(string url, WWWForm form, HttpConnCallback callback, float timeout)
        {
            WWW www;
            if (form == null)
            {
                www = new WWW(url);
            }
            else
            {
                www = new WWW(url, form);
            }
            
            string errorText = null;

			// The timeout is a sum of Time.deltaTime over frames, so it follows scaled game time
			// and does not advance while timeScale is 0. When it runs out, isDone is false, the
			// response is skipped, and the callback gets false with "timeout".
			float elapsedTime = 0.0f;
            while (!www.isDone)
			{
				if (elapsedTime > timeout)
				{
					errorText = "timeout";
					break;
				}

				elapsedTime += Time.deltaTime;
				yield return null;
			}

            bool isSucc = false;
            if (www.isDone)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    isSucc = true;
                    errorText = www.text;
                }
                else
                {
                    Debug.Log(www.error);
                    errorText = www.error;
                }
            }

            if (callback != null)
            {
                callback(isSucc, errorText);
            }

            www.Dispose();
        }

        private IEnumerator AysnRequestNew(string encodeUrl, WWWForm form, HttpConnCallback callback,
            float timeout)
        {
            UnityWebRequest www = UnityWebRequest.Post(encodeUrl, form);
            yield return www.SendWebRequestWithTimeout(timeout);
            
            bool isSucc = false;
            string errorText = null;
            // HTTP error statuses count as failure too, so the callback gets the error text and
            // not the server's response body.
            if (www.isNetworkError || www.isHttpError)
            {
                errorText = www.error;
                Debug.Log(errorText);
            }
            else
            {
                isSucc = true;
                errorText = www.downloadHandler.text;
            }

            if (callback != null)
            {
                callback(isSucc, errorText);
            }

            // Disposed after the callback, which receives only strings and needs nothing from the
            // request.
            www.Dispose();
        }

        private IEnumerator AysnRequestNew(string encodeUrl, WWWForm form, string header, string headerValue, HttpConnCallback callback,
            float timeout)
        {
            UnityWebRequest www = UnityWebRequest.Post(encodeUrl, form);
            // Setting this single header before sending is the only difference from the overload
            // above.
            www.SetRequestHeader(header, headerValue);
            yield return www.SendWebRequestWithTimeout(timeout);
            
            bool isSucc = false;
            string errorText = null;
            if (www.isNetworkError || www.isHttpError)
            {
                errorText = www.error;
                Debug.Log(errorText);
            }
            else
            {
                isSucc = true;
                errorText = www.downloadHandler.text;
            }

            if (callback != null)
            {
                callback(isSucc, errorText);
            }

            www.Dispose();
        }
    }
}
