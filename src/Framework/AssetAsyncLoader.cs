/*
 * Throttles asynchronous asset fetches on Resource objects so that at most three coroutines run at
 * once, and queues the rest in arrival order. The two public entry points answer immediately when
 * the cache is in DIRECT mode or the resource already holds an object. Otherwise they enqueue a
 * request record and call StartAsyncLoaderAsset, which starts one queued request if a slot is
 * free. Each completion runs the caller's callback, frees the slot and starts the next request, so
 * the queue drains through that chain. Preload requests report the Resource, while asset requests
 * report the loaded object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class AssetAsyncLoader : MonoBehaviour
    {
        /// <summary>
        /// Number of fetch coroutines started but not yet completed; StartAsyncLoaderAsset
        /// increments it and OnAsyncLoaderAssetSuccess decrements it.
        /// </summary>
        private int loadingCount = 0;
        private readonly int MaxLoadingCount = 3;
        private Queue<AssetAsyncLoaderInfo> _allNeedAsyncAssetInfos = new Queue<AssetAsyncLoaderInfo>();

        /// <summary>
        /// One queued request; isPreload decides which of the two callbacks is used and which
        /// coroutine on the Resource is started.
        /// </summary>
        private class AssetAsyncLoaderInfo
        {
            public readonly Resource res;
            public readonly Action<Resource> resourceCallback;
            public readonly Action<UnityEngine.Object> assetCallback;
            public readonly string assetName;
            public readonly Type assetType;
            public readonly bool isPreload;

            public AssetAsyncLoaderInfo(Resource res, bool isPreload,
                Action<Resource> resourceCallback = null, Action<UnityEngine.Object> assetCallback = null,
                string assetName = null, Type assetType = null)
            {
                this.res = res;
                this.isPreload = isPreload;
                this.resourceCallback = resourceCallback;
                this.assetCallback = assetCallback;
                this.assetName = assetName;
                this.assetType = assetType;
            }
        }

        public void PreloadResAssetBundleAsset(Resource res, Action<Resource> callback)
        {
            // In DIRECT mode nothing is fetched or queued, and the callback gets the resource back
            // immediately.
            if (Singleton<ResourceCache>.Instance.resLoadMode == ResourceLoadMode.DIRECT)
            {
                if (callback != null)
                {
                    callback(res);
                }
            }
            else
            {
                // Either object being present means the resource is already usable, so the
                // callback runs synchronously instead of waiting in the queue.
                if (res.AssetObject != null || res.DirectObject != null)
                {
                    if (callback != null)
                    {
                        callback(res);
                    }
                }
                else
                {
                    _allNeedAsyncAssetInfos.Enqueue(new AssetAsyncLoaderInfo(res, true, callback));
                    // Each call starts at most one request, but every completion calls
                    // StartAsyncLoaderAsset again. For example, with five requests queued, three
                    // start and two wait, and each finish starts one of the waiting ones.
                    StartAsyncLoaderAsset();
                }
            }
        }

        public void GetAssetAsync(Resource res, Action<UnityEngine.Object> callback = null, string assetName = null, Type assetType = null)
        {
            if (Singleton<ResourceCache>.Instance.resLoadMode == ResourceLoadMode.DIRECT)
            {
                if (callback != null)
                {
                    // DIRECT mode resolves the object synchronously through GetAsset, using the
                    // requested name and type.
                    callback(res.GetAsset(assetName, assetType));
                }
            }
            else
            {
                if (res.AssetObject != null || res.DirectObject != null)
                {
                    if (callback != null)
                    {
                        // For an already loaded resource, AssetObject wins over DirectObject, and
                        // assetName and assetType are not consulted.
                        callback(res.AssetObject != null ? res.AssetObject : res.DirectObject);
                    }
                }
                else
                {
                    _allNeedAsyncAssetInfos.Enqueue(new AssetAsyncLoaderInfo(res, false, null,callback,assetName,assetType));
                    StartAsyncLoaderAsset();
                }
            }
        }

        private void StartAsyncLoaderAsset()
        {
            // This is an if, not a loop, so one call fills at most one free slot.
            if (loadingCount < MaxLoadingCount && _allNeedAsyncAssetInfos.Count > 0)
            {
                AssetAsyncLoaderInfo info = _allNeedAsyncAssetInfos.Dequeue();
                ++loadingCount;
                if (info.isPreload)
                {
                    // The Resource passed to this lambda is ignored; the captured info record
                    // carries everything the completion handler needs.
                    StartCoroutine(info.res.PreloadAssetBundleAsset(res =>
                    {
                        OnAsyncLoaderAssetSuccess(info);
                    }));
                }
                else
                {
                    StartCoroutine(info.res.GetAssetAsync(info.assetName, info.assetType, assetObj =>
                    {
                        OnAsyncLoaderAssetSuccess(info,assetObj);
                    }));
                }
            }
        }

        private void OnAsyncLoaderAssetSuccess(AssetAsyncLoaderInfo info, UnityEngine.Object assetObj = null)
        {
            if (info.isPreload)
            {
                if (info.resourceCallback != null)
                {
                    info.resourceCallback(info.res);
                }
            }
            else
            {
                if (info.assetCallback != null)
                {
                    info.assetCallback(assetObj);
                }
            }
            // The slot is freed only after the caller's callback has run, and the next queued
            // request is started right after.
            --loadingCount;
            StartAsyncLoaderAsset();
        }

        public void Clear()
        {
            // Only waiting requests are dropped; fetches already running still complete and call
            // their callbacks.
            _allNeedAsyncAssetInfos.Clear();
        }
    }
}
