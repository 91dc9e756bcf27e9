/*
 * Sits between ResourceCache and BundleBinaryLoader: downloads run in parallel, but asset bundles
 * complete strictly in request order. Bundle requests are retained, appended to
 * _waitLoadBundleQueue and sent to the binary loader at once. Only the head bundle,
 * _loadingBundleRes, may finish; bundles whose download ends earlier are parked in
 * _loadedBundleResDict until they reach the head. A finished head is optionally preloaded through
 * AssetAsyncLoader before ResourceCache gets OnResourceDone, and then the next head is chosen.
 * Non-bundle resources skip the ordering and are reported as soon as their download ends.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Framework
{
    public class BundleResourceLoader : IResourceLoader
    {
        protected Resource _loadingBundleRes;//正在进行队列头部加载的Bundle资源项
        protected BundleBinaryLoader _binaryLoader;
        protected AssetAsyncLoader _assetAsynPreloader;

        protected LinkedList<Resource> _waitLoadBundleQueue = new LinkedList<Resource>();

        protected HashSet<Resource> _loadingNonBundleDict = new HashSet<Resource>();

        //记录队列中已经下载完成的Bundle资源状态
        private Dictionary<Resource, bool> _loadedBundleResDict = new Dictionary<Resource, bool>();

        /// <summary>
        /// Adds a BundleBinaryLoader component to the given GameObject and routes every finished
        /// download into OnResourceBinaryLoaded.
        /// </summary>
        public BundleResourceLoader(GameObject hangGO, AssetAsyncLoader assetAsynPreloader, bool supportUnityCachingSystem = false)
        {
            _binaryLoader = hangGO.AddComponent<BundleBinaryLoader>();
            _binaryLoader.EnableUnityCachingSystem(supportUnityCachingSystem);
            _binaryLoader.SetResAssetLoadedCallback(OnResourceBinaryLoaded);
            _assetAsynPreloader = assetAsynPreloader;
        }

        public void EnableUnityCachingSystem(bool supportUnityCachingSystem)
        {
            if (_binaryLoader != null)
            {
                _binaryLoader.EnableUnityCachingSystem(supportUnityCachingSystem);
            }
        }

        /// <summary>
        /// Completion of a head bundle's asset preload; it finishes the bundle as successful and
        /// advances to the next head.
        /// </summary>
        private void OnPreloadAsset(Resource res)
        {
            res.IsDone = true;
            res.Release();
            Singleton<ResourceCache>.Instance.OnResourceDone(res, true);
            _loadingBundleRes = null;
            SetNewLoadingBundle();
        }

        #region IResourceLoader implementation
        /**
         *资源加载完成回调
         */
        public void OnResourceBinaryLoaded(Resource res, bool isSuccess)
        {
            if (res.ResType == FileType.AssetBundle)
            {
                // Only the current head may complete, which keeps ResourceCache notifications in
                // the order the bundles were requested.
                if (_loadingBundleRes == res)
                {
                    if (isSuccess && res.NeedPreLoad)
                    {
                        _assetAsynPreloader.PreloadResAssetBundleAsset(res, OnPreloadAsset);
                    }
                    else
                    {
                        res.IsDone = true;
                        res.Release();

                        Singleton<ResourceCache>.Instance.OnResourceDone(res, isSuccess);

                        _loadingBundleRes = null;
                        SetNewLoadingBundle();
                    }
                }
                else
                {
                    // An early finisher waits here with its result. For example, if A and B are
                    // requested and B downloads first, B is recorded here; when A finishes and is
                    // reported, B becomes the head and is completed from this entry.
                    _loadedBundleResDict.Add(res, isSuccess);
                }

            }
            else
            {
                res.IsDone = true;
                res.Release();
                _loadingNonBundleDict.Remove(res);

                Singleton<ResourceCache>.Instance.OnResourceDone(res, isSuccess);
            }
        }

        // 外部发起加载
        public void LoadResource(Resource res)
        {
            if (res.ResType == FileType.AssetBundle)
            {
                // A bundle that is already the head or still waiting is not requested a second
                // time.
                if (_loadingBundleRes == res || _waitLoadBundleQueue.Contains(res))
                    return;
                // This retain is released when the bundle completes here; the binary loader takes
                // and releases its own retain separately.
                res.Retain();
                _waitLoadBundleQueue.AddLast(res);
                _binaryLoader.RequestAsset(res);

                SetNewLoadingBundle();
            }
            else
            {
                if (_loadingNonBundleDict.Contains(res))
                {
                    return;
                }

                res.Retain();
                _loadingNonBundleDict.Add(res);
                _binaryLoader.RequestAsset(res);
            }
        }

        private void SetNewLoadingBundle()
        {
            // The loop continues past heads that were already downloaded and finished without a
            // preload, because _loadingBundleRes goes back to null. It stops at a head that still
            // needs its download or preload.
            while (_loadingBundleRes == null && _waitLoadBundleQueue.Count > 0)
            {
                Resource res = _waitLoadBundleQueue.First.Value;

                if (res != null)
                {
                    _waitLoadBundleQueue.RemoveFirst();

                    _loadingBundleRes = res;

                    //检测已经下载完成的资源
                    if (_loadedBundleResDict.ContainsKey(_loadingBundleRes))
                    {
                        bool isSuccess = _loadedBundleResDict[_loadingBundleRes];
                        _loadedBundleResDict.Remove(_loadingBundleRes);
                        if (isSuccess == true && _loadingBundleRes.NeedPreLoad == true)
                        {
                            // The head stays set during the preload, so the loop stops here and
                            // OnPreloadAsset resumes it later.
                            _assetAsynPreloader.PreloadResAssetBundleAsset(_loadingBundleRes, OnPreloadAsset);
                        }
                        else
                        {
                            _loadingBundleRes.IsDone = true;
                            _loadingBundleRes.Release();
                            Singleton<ResourceCache>.Instance.OnResourceDone(_loadingBundleRes, isSuccess);
                            _loadingBundleRes = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A bundle counts as loading while it is the head or still queued, even if its download
        /// has already finished and it is parked.
        /// </summary>
        public bool IsLoading(Resource res)
        {
            bool hasFind = false;
            if (res.ResType == FileType.AssetBundle)
            {
                if (_loadingBundleRes == res || _waitLoadBundleQueue.Contains(res))
                {
                    hasFind = true;
                }
            }
            else
            {
                if (_loadingNonBundleDict.Contains(res) == true)
                {
                    hasFind = true;
                }
            }
            return hasFind;
        }

        public void RemoveResource(Resource res)
        {
        }
        #endregion
    }
}
