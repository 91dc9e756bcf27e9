using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Framework
{
    public class BundleBinaryLoader : MonoBehaviour
    {

        //最大LoadCache并行数量，iOS是3；Android 是5。
        public static int MAX_CONCUR_COUNT = 5;
        /// <summary>
        /// Timeout in seconds passed to SendWebRequestWithTimeout for each bundle attempt.
        /// </summary>
        private static float TIMEOUT = 20.0f;
        /// <summary>
        /// Total attempts, not extra retries: with 2, the loop runs for i = 0 and i = 1 at most.
        /// </summary>
        private static int RETRY_TIME = 2;

        // 是否使用Unity缓存系统
        protected bool _supportUnityCachingSystem;

        /// <summary>
        /// Number of LoadAsync coroutines in flight, compared against MAX_CONCUR_COUNT by
        /// HasIdleLoader.
        /// </summary>
        protected int _concurCount;
        /// <summary>
        /// Single subscriber for finished loads; each call to SetResAssetLoadedCallback replaces
        /// the previous one.
        /// </summary>
        protected System.Action<Resource, bool> _onResAssetLoaded;

        // 等待队列
        protected LinkedList<Resource> _waitLoadQueue = new LinkedList<Resource>();

        /// <summary>
        /// The flag is read when each bundle request is built, so it affects only loads that have
        /// not yet started.
        /// </summary>
        public void EnableUnityCachingSystem(bool enable)
        {
            _supportUnityCachingSystem = enable;
        }
        public void SetResAssetLoadedCallback(System.Action<Resource, bool> callback)
        {
            _onResAssetLoaded = callback;
        }

        public void RequestAsset(Resource res)
        {

            // 请求加载一次，成功后外部需要释放此引用
            res.Retain();

            _waitLoadQueue.AddLast(res);

            LoadNext();
        }


        protected void LoadNext()
        {

            // StartCoroutine runs LoadAsync up to its first yield, so OnLoadBegin has already
            // raised _concurCount when this condition is checked again.
            while (HasIdleLoader() && _waitLoadQueue.Count > 0)
            {
                Resource res = _waitLoadQueue.First.Value;

                if (res != null)
                {
                    _waitLoadQueue.RemoveFirst();
                    StartCoroutine(LoadAsync(res));
                }
            }
        }

        private IEnumerator LoadAsync(Resource res)
        {
            OnLoadBegin(res);
            yield return StartCoroutine(LoadWWWAsync(res));
            // The result is decided only by ErrorText, which is why a successful bundle attempt
            // clears it explicitly.
            bool isSuccess = string.IsNullOrEmpty(res.ErrorText);
            OnLoadDone(res, isSuccess);
        }

        private IEnumerator LoadWWWAsync(Resource res)
        {

            string fullPath = FileUtils.Instance.FullPathForFile(res.ResPath, res.ResType);
            if (res.ResType == FileType.AssetBundle)
            {
                //获取Bundle的Hash128
                bool canUseCaching = false;
                Hash128 hash;
                // The hash is looked up by resource path plus the bundle extension; without a hash
                // the cache is bypassed even when caching is enabled.
                if (!AssetBundleDependency.Instance.GetAssetBundleHash128(res.ResPath + FileUtils.ASSET_BUNDLE_EXTENSION, out hash))
                {
                    canUseCaching = false;
                }
                else
                {
                    canUseCaching = true;
                }

                bool isDone = false;
                for (int i = 0; i < RETRY_TIME && !isDone; ++i)
                {
                    UnityWebRequest www;
                    if (_supportUnityCachingSystem && canUseCaching)
                    {
                        // Requests the bundle through Unity's cache keyed by this hash, with 0 as
                        // the CRC value so no CRC check is made.
                        www = UnityWebRequestAssetBundle.GetAssetBundle(fullPath, hash, 0);
                    }
                    else
                    {
                        www = UnityWebRequestAssetBundle.GetAssetBundle(fullPath);
                    }
                    // The download handler is disposed together with the request in the finally
                    // block below.
                    www.disposeDownloadHandlerOnDispose = true;
                    try
                    {
                        yield return www.SendWebRequestWithTimeout(TIMEOUT);
                        // isDone starts from the request's state and is cleared below when no
                        // bundle came back, which lets the loop make another attempt.
                        isDone = www.isDone;

                        if (www.isNetworkError || www.isHttpError)
                        {
                            res.ErrorText = www.error;
                        }
                        else
                        {
                            AssetBundle assetBundle = DownloadHandlerAssetBundle.GetContent(www);
                            if (assetBundle == null)
                            {
                                isDone = false;
                            }
                            res.SetAssetBundle(assetBundle);
                            // On success ErrorText is set to null, so an error left by an earlier
                            // failed attempt does not mark the load as failed.
                            res.ErrorText = assetBundle == null ? "Load asset bundle [" + fullPath + "] failed" : null;
                        }
                    }
                    finally
                    {
                        if (www != null) www.Dispose();
                    }

                    // Warns once the last attempt has been made; i is zero-based, so with two
                    // attempts the log shows RetryTime = 1.
                    if (i + 1 == RETRY_TIME)
                    {
                        CLogger.LogWarn(string.Format("Load resource {0}, isDone = {1}, RetryTime = {2}", fullPath, isDone, i));
                    }
                }
            }
            else
            {
                // Files that are not asset bundles take one WWW attempt with no retry.
                using (WWW www = new WWW(fullPath))
                {
                    yield return www;

                    if (!string.IsNullOrEmpty(www.error))
                    {
                        res.ErrorText = www.error;
                        CLogger.LogError("Load resource [" + fullPath + "] failed,errorMsg=" + res.ErrorText);
                    }
                    else
                    {
                        res.SetWWWAsset(www);
                    }
                }
            }
        }

        // 结束
        protected void OnLoadDone(Resource res, bool isSuccess)
        {
            _concurCount -= 1;
            if (_concurCount < 0)
                CLogger.LogError("The count of download concurrence instances < 0!");

            // Drops the retain taken in RequestAsset before the subscriber runs; the subscriber
            // holds its own reference if it needs one.
            res.Release();

            if (_onResAssetLoaded != null)
            {
                _onResAssetLoaded(res, isSuccess);
            }

            // Frees the slot first, so the next waiting request can start here.
            LoadNext();
        }

        // 开始
        protected void OnLoadBegin(Resource res)
        {
            _concurCount += 1;
        }

        protected bool HasIdleLoader()
        {
            if (_concurCount >= MAX_CONCUR_COUNT)
                return false;

            return true;
        }
    }
}
