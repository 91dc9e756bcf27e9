/*
 * Downloads images by URL with WWW and caches each one as a reference-counted WWWImageResource,
 * running per-resource listeners when its download ends. GetResource returns the cached entry or
 * creates one, retains it, registers the listener and queues it for download. At most
 * MAX_CONCUR_COUNT downloads run at once: LoadNext starts them, and OnLoadDone marks each one
 * done, drops the queue's retain and runs its listeners. A failed download is destroyed right away
 * so it can be requested again later. DestroyResource and DestroyUnusedResources remove finished
 * entries whose count is at most one, while entries still downloading only lose their listeners.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Framework
{

    /// <summary>
    /// WWWImageResource 资源
    /// </summary>
    public class WWWImageResource
    {
        /// <summary>
        /// Serves both as the key in _imgResources and as the download address.
        /// </summary>
        public string url;

        // 加载是否成功
        protected bool _isDone;
        // 加载错误的原因
        protected string _errorText;
        // 是否已经末班（可能已经AB卸载）
        protected bool _isDestroy;
        // 贴图数据
        public Texture2D tex2D;

        // 引用计数
        private int _refCount;

        public WWWImageResource()
        {

        }

        /// <summary>
        /// Set after the download ends, whether it succeeded or failed.
        /// </summary>
        public bool IsDone
        {
            set
            {
                _isDone = value;
            }

            get
            {
                return _isDone;
            }
        }

        public string ErrorText
        {
            set
            {
                _errorText = value;
            }

            get
            {
                return _errorText;
            }
        }

        /// <summary>
        /// Success requires both a finished download and no error text.
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                return IsDone && string.IsNullOrEmpty(ErrorText);
            }
        }

        public bool IsDestroy
        {
            get
            {
                return _isDestroy;
            }
        }

        public int RefCount
        {
            get
            {
                return _refCount;
            }
        }

        #region Resource Manage

        public void Retain()
        {
            _refCount += 1;
        }

        /// <summary>
        /// The count never goes below zero; extra releases are ignored.
        /// </summary>
        public void Release()
        {
            if (_refCount > 0)
                _refCount -= 1;
        }

        /// <summary>
        /// This runs only once; later calls return at once. The texture is destroyed and its
        /// reference dropped.
        /// </summary>
        public void Destroy()
        {
            if (_isDestroy)
                return;

            _isDestroy = true;
            GameObjectUtil.Destroy(tex2D);
            tex2D = null;
        }
        #endregion
    }

    /// <summary>
    /// Singleton component that owns the URL map, the listener lists and the download queue for
    /// WWWImageResource.
    /// </summary>
    public class WWWImageCache : SingletonMonoBehaviour<WWWImageCache>
    {
        /// <summary>
        /// 完成处理接口
        /// </summary>
        public delegate void LoadHandler(WWWImageResource res);

        //最大WWWImageCache并行数量，iOS是3；Android 是5。
        public static int MAX_CONCUR_COUNT = 3;


        // 路径表
        private Dictionary<string, WWWImageResource> _imgResources = new Dictionary<string, WWWImageResource>();
        // 加载完成回调表
        private Dictionary<WWWImageResource, List<LoadHandler>> _completeHandlers = new Dictionary<WWWImageResource, List<LoadHandler>>();
        // 临时列表，存放即将销毁的资源列表
        private List<WWWImageResource> _destroyTmpList = new List<WWWImageResource>();



        #region Loading Management
        // 最大并行数量
        protected int _concurCount = 0;

        // 待加载的队列
        protected LinkedList<WWWImageResource> _waitLoadQueue = new LinkedList<WWWImageResource>();
        // 正在加载的队列
        protected Dictionary<WWWImageResource, bool> _loadingDict = new Dictionary<WWWImageResource, bool>();
        #endregion

        #region Resource Listener
        /// <summary>
        /// 添加加载监听器
        /// onConplete 当完成时
        /// </summary>
        private void AddListener(WWWImageResource res, LoadHandler onComplete = null)
        {
            // Null handlers are never stored, so listener lists hold only real callbacks.
            if (onComplete != null)
            {
                if (!_completeHandlers.ContainsKey(res))
                {
                    _completeHandlers[res] = new List<LoadHandler>();
                }
                _completeHandlers[res].Add(onComplete);
            }
        }

        /// <summary>
        /// 去除加载监听器
        /// </summary>
        private void RemoveAllListener(WWWImageResource res)
        {
            _completeHandlers.Remove(res);
        }

        /// <summary>
        /// 去除指定监听
        /// </summary>
        public void RemoveListener(string url, LoadHandler onComplete = null)
        {
            WWWImageResource res;
            _imgResources.TryGetValue(url, out res);
            if (res != null)
            {
                if (onComplete != null)
                {
                    if (_completeHandlers.ContainsKey(res))
                    {
                        // List.Remove drops only the first matching delegate, so a handler added
                        // twice stays registered once.
                        _completeHandlers[res].Remove(onComplete);
                    }
                }
            }
        }
        #endregion

        #region Interface Method
        /// <summary>
        /// 获取资源，若没有则去请求
        /// </summary>
        public WWWImageResource GetResource(string url, LoadHandler onComplete = null)
        {
            if (StringUtil.IsEmpty(url))
            {
                CLogger.LogError("[url=" + url + "], www image path is empty!");
            }


            WWWImageResource res;
            _imgResources.TryGetValue(url, out res);
            if (res != null)
            {
                // A finished entry calls back synchronously, before GetResource returns.
                if (res.IsDone)
                {
                    if (onComplete != null)
                    {
                        onComplete(res);
                    }
                }
                else
                {
                    AddListener(res, onComplete);
                }
            }
            else
            {

                res = new WWWImageResource();
                res.url = url;
                _imgResources[url] = res;
                // Reference count trace for a new entry: this retain makes 1, LoadResource's
                // retain makes 2, and OnLoadDone's release brings it back to 1. A finished entry
                // that nobody else retains therefore sits at 1.
                res.Retain();//请求加载成功后，销毁时释放引用。
                AddListener(res, onComplete);
                LoadResource(res);
            }
            return res;
        }



        // 加载完成
        private void OnResourceDone(WWWImageResource res, bool isSuccess)
        {
            List<LoadHandler> listeners;
            _completeHandlers.TryGetValue(res, out listeners);

			// Listeners are removed before they run, so each one fires at most once per load.
			RemoveAllListener(res);

            if (listeners != null && listeners.Count > 0)
            {
                int len = listeners.Count;
                for (int i = 0; i < len; ++i)
                {
                    if (listeners[i] != null)
                    {
                        // An exception in one listener is logged, and the remaining listeners
                        // still run.
                        try
                        {
                            listeners[i].Invoke(res);
                        }
                        catch (Exception e)
                        {
                            CLogger.LogError("WWWImageResource Handle Error=====>" + res.url + "@" + e.Message + "@" + e.StackTrace);
                        }
                    }
                }
            }

            // 若加载失败，销毁此资源引用计数
            if (!isSuccess)
            {
                // With the count back at 1, DestroyResource removes and destroys the failed entry,
                // so a later GetResource creates a fresh one and downloads again.
                DestroyResource(res);
            }


        }
        #endregion

        #region Destroy Ref Resource Method

        public void DestroyResource(string url)
        {


            WWWImageResource res;
            _imgResources.TryGetValue(url, out res);
            if (res != null)
            {
                DestroyResource(res);
            }
        }
        public void DestroyResource(WWWImageResource res)
        {
            if (res.IsDestroy)
            {
                return;
            }

            // 已存在缓存
            if (res.IsDone)
            {
                // 缓存的引用计数 > 1 报错
                if (res.RefCount > 1)
                {
                    CLogger.LogError("DestroyWWWImageResource[url=" + res.url + "],RefCount>1.");
                    return;
                }
                _imgResources.Remove(res.url);
                res.Destroy();
                return;
            }

            // 没加载完成
            if (IsLoading(res))
            {
                RemoveAllListener(res);
                return;
            }
            // A request that has not started yet is removed from the queue (RemoveResource gives
            // back the queue's retain), dropped from the map and destroyed.
            RemoveAllListener(res);
            _imgResources.Remove(res.url);
            RemoveResource(res);
            res.Destroy();
        }

        /// <summary>
        /// 立刻释放未引用资源
        /// </summary>
        public void DestroyUnusedResources()
        {

            // Uses a snapshot because DestroyResource removes entries from _imgResources during
            // the loop.
            foreach (var kv in _imgResources)
                _destroyTmpList.Add(kv.Value);
            for (int i = 0; i < _destroyTmpList.Count; i++)
            {
                var res = _destroyTmpList[i];
                if (res == null) continue;
                // A count of 1 is only the cache's own retain. For example, a finished image that
                // nobody else retains is destroyed; one extra Retain makes 2 and keeps it; queued
                // or downloading entries also sit at 2 and are skipped.
                if (res.RefCount <= 1 && !res.IsDestroy)
                {
                    DestroyResource(res);
                }
            }
            _destroyTmpList.Clear();
        }
        #endregion

        #region  Binary Load

        /// <summary>
        /// Guards against queueing the same resource twice, so only one retain and one download
        /// exist per resource.
        /// </summary>
        private void LoadResource(WWWImageResource res)
        {
            // 保证不被外部BinaryLoader替换掉
            if (_loadingDict.ContainsKey(res))
                return;
            if (_waitLoadQueue.Contains(res))
                return;

            // 请求加载一次，成功后外部需要释放此引用
            res.Retain();

            _waitLoadQueue.AddLast(res);

            LoadNext();
        }



        protected bool HasIdleLoader()
        {
            if (_concurCount >= MAX_CONCUR_COUNT)
                return false;

            return true;
        }

        protected void LoadNext()
        {

            while (HasIdleLoader() && _waitLoadQueue.Count > 0)
            {
                WWWImageResource res = _waitLoadQueue.First.Value;

                if (res != null)
                {
                    _waitLoadQueue.RemoveFirst();
                    // Marked before the coroutine starts, so IsLoading and the duplicate guard see
                    // it at once.
                    _loadingDict[res] = true;

                    // StartCoroutine runs LoadAsync up to its first yield, so OnLoadBegin has
                    // already counted this download when the loop checks HasIdleLoader again.
                    StartCoroutine(LoadAsync(res));
                }
            }
        }
        private IEnumerator LoadAsync(WWWImageResource res)
        {
            OnLoadBegin(res);
            yield return StartCoroutine(LoadDirectAsync(res));
            // Success is decided only by whether LoadDirectAsync set ErrorText.
            bool isSuccess = string.IsNullOrEmpty(res.ErrorText);
            OnLoadDone(res, isSuccess);
        }

        private IEnumerator LoadDirectAsync(WWWImageResource res)
        {

            using (WWW www = new WWW(res.url))
            {

                yield return www;

                if (!string.IsNullOrEmpty(www.error))
                {

                    res.ErrorText = www.error;
                    CLogger.LogError("Load www image [" + res.url + "] failed");
                }
                else
                {
                    // The texture is kept on the resource, and Destroy later destroys it.
                    res.tex2D = www.texture;
                }
            }
        }


        /// <summary>
        /// Only queued requests can be withdrawn; running downloads are left to finish.
        /// </summary>
        public void RemoveResource(WWWImageResource res)
        {
            // 正在加载
            if (_loadingDict.ContainsKey(res))
                return;

            // 正在等待
            if (_waitLoadQueue.Contains(res))
            {
                // 请求一次释放，加载成功后外部需要释放此引用
                res.Release();
                _waitLoadQueue.Remove(res);
            }
        }

        /// <summary>
        /// True only for running downloads, not for queued ones.
        /// </summary>
        public bool IsLoading(WWWImageResource res)
        {
            return _loadingDict.ContainsKey(res);
        }

        // 开始
        protected void OnLoadBegin(WWWImageResource res)
        {
            _concurCount += 1;
        }

        // 结束
        protected void OnLoadDone(WWWImageResource res, bool isSuccess)
        {
            _concurCount -= 1;
            if (_concurCount < 0)
                CLogger.LogError("The count of download concurrence instances < 0!");

            // Marked done before listeners run, so a listener that calls GetResource for the same
            // URL is answered immediately.
            res.IsDone = true;
            // 释放请求Retain
            res.Release();

            // 清空加载引用
            _loadingDict.Remove(res);

            // 处理完成接口
            OnResourceDone(res, isSuccess);

            // 取下一个
            LoadNext();
        }
        #endregion
    }
}
