/*
 * Loads resources one at a time (MAX_CONCUR_COUNT is 1) from the editor asset database, with a
 * short real-time wait before each lookup. LoadResource retains and queues a resource unless it is
 * already waiting or loading. LoadNext moves the head of the queue into _loadingDict and starts a
 * coroutine, and OnLoadDone marks the resource done, releases it, reports to ResourceCache and
 * starts the next. A failed lookup retries itself recursively until the resource's TryLoadCount
 * reaches Resource.MAX_TRY_COUNT.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Framework
{
    public class DirectResourceLoader : MonoBehaviour,IResourceLoader
    {
        //最大LoadCache并行数量，iOS是3；Android 是5。
        public static int MAX_CONCUR_COUNT = 1;

        // 等待队列
        protected LinkedList<Resource> _waitLoadQueue = new LinkedList<Resource>();

        // 正在加载的队列
        protected Dictionary<Resource,bool> _loadingDict = new Dictionary<Resource, bool>();

        // 最大并行数量
        protected int _concurCount = 0;

        #region IResourceLoader implementation

        // 外部发起加载
        public void LoadResource(Resource res)
        {
            // Duplicate requests are ignored, so each resource holds at most one retain from this
            // loader.
            if (_loadingDict.ContainsKey(res) || _waitLoadQueue.Contains(res))
                return;

            // 请求加载一次，成功后外部需要释放此引用
            res.Retain();

            _waitLoadQueue.AddLast(res);

            LoadNext();
        }


        public bool IsLoading(Resource res)
        {
            // True only while a load is running; queued resources are checked with IsWaitting.
            return _loadingDict.ContainsKey(res);
        }

        public bool IsWaitting(Resource res)
        {
            return _waitLoadQueue.Contains(res);
        }

        /// <summary>
        /// A running load cannot be cancelled. A waiting one is taken out of the queue, and the
        /// retain from LoadResource is given back.
        /// </summary>
        public void RemoveResource(Resource res)
        {
            // 正在加载
            if (_loadingDict.ContainsKey(res) == true)
                return;

            // 正在等待
            if (_waitLoadQueue.Contains(res) == true)
            {
                // 请求一次释放，加载成功后外部需要释放此引用
                res.Release();
                _waitLoadQueue.Remove(res);
            }
        }

        // 开始
        protected void OnLoadBegin(Resource res)
        {
            _concurCount += 1;
        }


        // 结束
        protected void OnLoadDone(Resource res,bool isSuccess)
        {
            _concurCount -= 1;
            if (_concurCount < 0)
                CLogger.LogError("The count of download concurrence instances < 0!");

            res.IsDone = true;
            // 释放请求Retain
            res.Release();

            _loadingDict.Remove(res);

            // 处理完成接口
            Singleton<ResourceCache>.Instance.OnResourceDone(res, isSuccess);

            // 取下一个
            LoadNext();
        }
        #endregion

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
                Resource res = _waitLoadQueue.First.Value;

                if (res != null)
                {
                    _waitLoadQueue.RemoveFirst();
                    // Marked before the coroutine starts, so IsLoading is true and LoadResource
                    // rejects duplicates from this point on.
                    _loadingDict[res] = true;
                    StartCoroutine(LoadAsync(res));
                }
            }
        }

        private IEnumerator LoadAsync(Resource res)
        {
            OnLoadBegin(res);
            yield return StartCoroutine(LoadDirectAsync(res));
            // Success is decided only by whether LoadDirectAsync left an ErrorText.
            bool isSuccess = string.IsNullOrEmpty(res.ErrorText);
            OnLoadDone(res,isSuccess);
        }

        private IEnumerator LoadDirectAsync(Resource res)
        {

            string fullPath = FileUtils.Instance.FullPathForFile(res.ResPath, FileType.Direct);
            UnityEngine.Object asset = null;
            
            // Waits 0.01 seconds of real time, which is unaffected by Time.timeScale, before each
            // lookup.
            yield return new WaitForSecondsRealtime(0.01f);
            // AssetDatabase belongs to the UnityEditor API, which is available only in the editor.
            asset = UnityEditor.AssetDatabase.LoadAssetAtPath<UnityEngine.Object>(fullPath);

            if (asset == null)
            {
                // TryLoadCount is stored on the resource, so it counts attempts across these
                // nested calls; each failure increments it and retries until it reaches
                // MAX_TRY_COUNT.
                if (res.TryLoadCount < Resource.MAX_TRY_COUNT)
                {
                    ++res.TryLoadCount;
                    yield return StartCoroutine(LoadDirectAsync(res));
                }
                else
                {
                    res.ErrorText = "Load resource [" + fullPath + "] failed";
                    CLogger.LogError(res.ErrorText);
                }

                // Ends this level after a nested retry or a final failure, so SetDirectAsset is
                // never reached with a null asset.
                yield break;
            }

            res.SetDirectAsset(asset);
        }
    }
}
