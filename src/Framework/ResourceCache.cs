/*
 * Keeps one Resource per path, chooses the loader, and holds one-shot completion listeners.
 * GetResource returns the stored entry or builds a new one, which retains itself once. For a new
 * bundle it recursively creates its direct dependency bundles through AssetBundleDependency,
 * queues the listeners, and passes the resource to _resLoader. OnResourceDone, when called with a
 * finished resource, fires and clears that resource's listeners and destroys it if the load
 * failed. Init must run before any load, because it creates both loaders. DestroyResource and
 * DestroyUnusedResources rely on RefCount: an entry above 1 is still held by dependents or by
 * extra Retain calls. The rest wraps Unity's Caching settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LuaInterface;
using System.Diagnostics;

namespace Framework
{
    public class ResourceCache : Singleton<ResourceCache>	
	{
        /// <summary>
        /// Component that runs the asset-fetch coroutines started by GetAssetAsync.
        /// </summary>
        private AssetAsyncLoader _assetAsyncLoader;
        private IResourceLoader _resLoader;   		//资源加载
        private ResourceLoadMode _resLoadMode;      // 资源加载模式

        /// <summary>
        /// At most one Resource per path until DestroyResource removes it.
        /// </summary>
        private Dictionary<string, Resource> _resources = new Dictionary<string, Resource>();
        /// <summary>
        /// Listeners waiting for a resource that has not finished yet. OnResourceDone removes the
        /// whole entry before it invokes them.
        /// </summary>
        private Dictionary<Resource, List<ResourceListener>> _completeHandlers = new Dictionary<Resource, List<ResourceListener>>();
		/// <summary>
		/// Scratch list reused by each DestroyUnusedResources call.
		/// </summary>
		private List<Resource> _destroyTmpList = new List<Resource>();
		
		public ResourceLoadMode resLoadMode
		{
			get
			{
				return _resLoadMode;
			}
		}

        /// <summary>
        /// LuaBundle模式，加载.lua.bundle
        /// </summary>
        public bool isLuaBundle
        {
            get { return LuaFileUtils.Instance.beZip; }
            set { LuaFileUtils.Instance.beZip = value; }
        }

        /// <summary>
        /// 初始化资源加载器
        /// </summary>
        /// <param name="supportUnityCachingSystem"> 是否启用 Unity自身Caching系统 </param>
        public void Init(GameObject hangGO, ResourceLoadMode loadMode, bool supportUnityCachingSystem = false)	
		{
			_resLoadMode = loadMode;

            _assetAsyncLoader = hangGO.AddComponent<AssetAsyncLoader>();

			// DIRECT mode adds a DirectResourceLoader component. Any other mode builds a
			// BundleResourceLoader that shares the async loader and the caching choice.
			if( _resLoadMode == ResourceLoadMode.DIRECT)
			{
				_resLoader = hangGO.AddComponent< DirectResourceLoader >();
			}else{
				_resLoader = new BundleResourceLoader(hangGO, _assetAsyncLoader, supportUnityCachingSystem);
			}
		}

        #region 文件缓存管理

        /// <summary>
		/// 启用Unity的缓存系统的压缩
		/// </summary>
		public void EnableUnityCachingCompression( bool enable )
		{
			Caching.compressionEnabled = enable;
		}
		
		/// <summary>
		/// Enable or disable Unity's Caching System. When Disabled, it will not affect the persistent data.
		/// </summary>
		/// <param name="supportUnityCachingSystem"></param>
		public void EnableUnityCachingSystem( bool supportUnityCachingSystem )
		{
			// Only the bundle loader has a caching switch; in DIRECT mode this call does nothing.
			if( _resLoader is  BundleResourceLoader)
			{
				(_resLoader as BundleResourceLoader).EnableUnityCachingSystem(supportUnityCachingSystem);
			}
		}
		
		/// <summary>
		///  Clears all cached Asset Bundles. 
		/// </summary>
		public void ClearCaching()
		{
			Caching.ClearCache();
		}
		
		/// <summary>
		/// 缓存超时时间 - 秒
		/// </summary>
		public int UnityCachingExpirationDelayInSecs
		{
			get {return Caching.defaultCache.expirationDelay;}
			set {Cache cache = Caching.defaultCache; cache.expirationDelay = value;}
		}
		
		/// <summary>
		/// 缓存超时时间 - 分
		/// </summary>
		public int UnityCachingExpirationDelayInMinutes
		{
			// The expiration value is stored in seconds and the getter divides by whole units, so
			// 90 seconds reads as 1 minute. The setter multiplies instead, so setting 2 days
			// stores 172800 seconds.
			get {return Caching.defaultCache.expirationDelay / 60;}
			set {Cache cache = Caching.defaultCache; cache.expirationDelay = value * 60;}
		}
		
		/// <summary>
		/// 缓存超时时间 - 小时
		/// </summary>
		public int UnityCachingExpirationDelayInHours
		{
			get {return Caching.defaultCache.expirationDelay / (60 * 60);}
			set {Cache cache = Caching.defaultCache; cache.expirationDelay = value * (60 * 60);}
		}
		
		/// <summary>
		/// 缓存超时时间 - 天
		/// </summary>
		public int UnityCachingExpirationDelayInDays
		{
			get {return Caching.defaultCache.expirationDelay / (24 * 60 * 60);}
			set {Cache cache = Caching.defaultCache; cache.expirationDelay = value * (24 * 60 * 60);}
		}
		
		/// <summary>
		/// 缓存最大磁盘空间大小 - MB
		/// </summary>
		public int UnityCachingMaximumStorageSpaceInMb
		{
			get {return (int)(Caching.defaultCache.maximumAvailableStorageSpace / (1024 * 1024));}
			// The value is widened to long before multiplying: 4096 MB gives 4294967296 bytes,
			// which does not fit in an int.
			set {Cache cache = Caching.defaultCache; cache.maximumAvailableStorageSpace = (long)value * (1024 * 1024);}
		}
		
		/// <summary>
		/// 缓存可用磁盘空间大小 - MB
		/// </summary>
		public int UnityCachingUnusedSpaceInMb
		{
			// Integer division drops any partial megabyte.
			get {return (int)(Caching.defaultCache.spaceFree / (1024 * 1024));}
		}
		
		/// <summary>
		/// 已经使用缓存磁盘空间大小 - MB
		/// </summary>
		public int UnityCachingUsedSpaceInMb
		{
			get {return (int)(Caching.defaultCache.spaceOccupied / (1024 * 1024));}
		}

        public string UnityCachingSpacePath
        {
            get { return Caching.defaultCache.path; }
        }

	    #endregion

        public void LoadMainManifest(string path, LuaFunction luaHandler = null, LuaTable luaTarget = null)
        {
            // DIRECT mode has no manifest, so it reports success at once without loading anything.
            if (resLoadMode == ResourceLoadMode.DIRECT)
            {
                if (luaHandler != null)
                {
                    if (luaTarget != null)
                        luaHandler.Call(luaTarget, true);
                    else
                        luaHandler.Call(true);
                }
                return;
            }

            GetResource(path, (res) =>
            {
                // The resource goes to AssetBundleDependency even when the load failed; the Lua
                // handler then receives res.IsSuccess.
                Singleton<AssetBundleDependency>.Instance.InitMainManifest(res);

                if (luaHandler != null)
                {
                    if (luaTarget != null)
                        luaHandler.Call(luaTarget, res.IsSuccess);
                    else
                        luaHandler.Call(res.IsSuccess);
                }
            }, ResourceType.ASSET_BUNDLE, false);
        }

        public void AddLuaBundle(string bundleName, AssetBundle ab)
        {
            LuaFileUtils.Instance.AddSearchBundle(bundleName, ab);
        }

        /// <summary>
        /// 添加一次性的完毕事件监听器
        /// </summary>
        private void AddListener(Resource res, ResourceListener.CompleteHandler onComplete = null, LuaFunction luaHandler = null , LuaTable luaTarget = null)
        {
            // A listener is stored only when at least one handler is supplied.
            if( onComplete != null || luaHandler != null )
            {
                if (!_completeHandlers.ContainsKey(res))
                {
                    _completeHandlers[res] = new List<ResourceListener>();
                }

                ResourceListener listener = new ResourceListener();
                listener.completeHandler = onComplete;
                listener.luaHandler = luaHandler;
                listener.luaHandlerTarget = luaTarget;
                _completeHandlers[res].Add(listener);
            }
        }

        /// <summary>
        /// 移除所有监听
        /// </summary>
        private void RemoveAllListener(Resource res)
        {
            _completeHandlers.Remove(res);
        }

        /// <summary>
        /// 移除该路径上一个事件监听器
        /// </summary>
        public void RemoveListener(string resPath, ResourceListener.CompleteHandler onComplete)
        {
			Resource res;
			_resources.TryGetValue(resPath,out res);
			if( res != null && onComplete != null && _completeHandlers.ContainsKey(res) )
			{
				List<ResourceListener> list = _completeHandlers[res];
				int num = list.Count-1;
				// Scans from the end and removes at most one entry per call, which is the most
				// recently added match.
				for(int i=num; i>-1; i--)
				{
					if( list[i].completeHandler == onComplete )
					{
						list.RemoveAt(i);
						break;
					}
				}
			}
        }
        /// <summary>
        /// 移除该路径上一个事件监听器
        /// </summary>
        public void RemoveListener(string resPath, LuaFunction luaHandler, LuaTable luaTarget = null)
        {
            Resource res;
            _resources.TryGetValue(resPath, out res);
            if (res != null && luaHandler != null && _completeHandlers.ContainsKey(res))
            {
                List<ResourceListener> list = _completeHandlers[res];
                int num = list.Count - 1;
                for (int i = num; i > -1; i--)
                {
                    // A Lua listener matches only when both the function and the target match; a
                    // null target matches only listeners that were added without one.
                    if (list[i].luaHandler == luaHandler && list[i].luaHandlerTarget == luaTarget)
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the path without creating, loading or retaining anything.
        /// </summary>
        public Resource GetResourceNoLoadIfNotExists(string resPath)
        {
            Resource res;
            _resources.TryGetValue(resPath,out res);
            return res;
        }

        #region Assetbundle管理

        /// <summary>
        /// 获取Resource对象
        /// </summary>
        /// <param name="resPath"> 资源路径 </param>
        /// <param name="onComplete"> 加载完成回调 </param>
        /// <param name="needPreloadAsset"> 是否加载Asset </param>
        /// <returns></returns>
		public Resource GetResource(string resPath, ResourceListener.CompleteHandler onComplete ,
            int resType = ResourceType.ASSET_BUNDLE, bool needPreloadAsset = false)
		{
			return GetResource(resPath, onComplete, null, null, resType, needPreloadAsset);
		}
		
        public Resource GetResource(string resPath, LuaFunction luaHandler, LuaTable luaHandlerTarget = null,
            int resType = ResourceType.ASSET_BUNDLE, bool needPreloadAsset = false)
		{
			return GetResource(resPath, null, luaHandler, luaHandlerTarget, resType,  needPreloadAsset);
		}

        private Resource GetResource(string resPath, ResourceListener.CompleteHandler onComplete = null,
            LuaFunction luaHandler = null, LuaTable luaHandlerTarget = null,
            int resType = ResourceType.ASSET_BUNDLE, bool needPreloadAsset = false)
        {
            Resource res;

            if(resPath==null){
                CLogger.LogError("[resPath="+resPath+"], resource path is empty!");
            }

			_resources.TryGetValue(resPath, out res);

            if (res != null)
            {
                // For a finished resource, the callbacks run before this method returns. When
                // preload is requested and the load succeeded, they run later instead, once the
                // async loader has fetched the asset.
                if (res.IsDone)//资源已加载完毕
                {
                    if (onComplete != null || luaHandler != null)
                    {
                        if (res.IsSuccess && needPreloadAsset)
                        {
                            GetAssetAsync(res, (obj) =>
                            {
                                if (onComplete != null)
                                {
                                    onComplete(res);
                                }
                                if (luaHandler != null)
                                {
                                    ResourceListener.Invoke(res, luaHandler, luaHandlerTarget);
                                }
                            });
                            return res;
                        }

                        if (onComplete != null)
                        {
                            onComplete(res);
                        }
                        if (luaHandler != null)
                        {
                            ResourceListener.Invoke(res, luaHandler, luaHandlerTarget);
                        }
                    }
                    return res;
                }
                else
                {
                    // For a resource still loading, the preload flag can be switched on here but
                    // is never switched off. The listener waits for OnResourceDone.
                    if(needPreloadAsset)
                        res.NeedPreLoad = true;

                    AddListener(res, onComplete, luaHandler, luaHandlerTarget);
                }
            }else{

                res = new Resource();
                res.NeedPreLoad = needPreloadAsset;
                res.ResPath = resPath;
                res.ResType = resType;
                // The entry is stored before the dependencies are resolved. Retain gives it a
                // count of 1, which stands for the cache's own hold. Example: if bundle A depends
                // on B, then B has 1 from its creation plus 1 from A's SetDependencies, so
                // DestroyResource(B) refuses while A exists.
                _resources[resPath] = res;
                res.Retain();
				//建立依赖关系
                if (_resLoadMode != ResourceLoadMode.DIRECT && resType == ResourceType.ASSET_BUNDLE) 	
                {
                    string assetBundleName = Singleton<AssetBundleDependency>.Instance.GetAssetBundleNameByAssetPath(resPath);
					// Only direct dependencies are listed here. Deeper ones are reached because
					// each dependency, when newly created, resolves its own list through this same
					// method.
					string[] dependencies = Singleton<AssetBundleDependency>.Instance.GetDirectDependencies(assetBundleName);
					if( dependencies != null )
					{
						int num = dependencies.Length;
						if( num > 0)
						{
							List<Resource> dependencyList = new List<Resource>();
							
							for(int i = 0; i < num; i++)
							{
								if(dependencies[i]!=null){
									// Requested with no callbacks, so an existing entry is reused
									// as it is and a new one simply starts loading.
									Resource dependency = GetResource(dependencies[i], null , null, null , ResourceType.ASSET_BUNDLE );
									dependencyList.Add(dependency);
								}
							}
							
							res.SetDependencies(dependencyList);
						}
					}
				}

                AddListener(res, onComplete, luaHandler, luaHandlerTarget);
                // The listener is registered before loading starts, so a completion reported
                // during LoadResource still reaches it.
                _resLoader.LoadResource(res);
			}
			
			return res;
		}

        /// <summary>
        /// Resource类不引用LuaInterface模块，因此项目统一通过此方法参与资源管理
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="onComplete"></param>
        /// <param name="resType"></param>
        /// <param name="needPreloadAsset"></param>
        [NoToLua]
        public Resource GetResourceEx(string resPath, ResourceListener.CompleteHandler onComplete = null,
            int resType = ResourceType.ASSET_BUNDLE, bool needPreloadAsset = false)
        {
            if (resPath == null)
            {
                CLogger.LogError("[resPath=" + resPath + "], resource path is empty!");
            }

            Resource res;
            _resources.TryGetValue(resPath, out res);
            // A stored entry for the path is reused through GetResource; otherwise a new Resource
            // is built and loaded. It accepts C# callbacks only.
            if (res != null)
                return GetResource(resPath, onComplete, null, null, resType, needPreloadAsset);
            res = new Resource();
            res.NeedPreLoad = needPreloadAsset;
            res.ResPath = resPath;
            res.ResType = resType;
            _resources[resPath] = res;
            res.Retain();
            //建立依赖关系
            if (_resLoadMode != ResourceLoadMode.DIRECT && resType == ResourceType.ASSET_BUNDLE)
            {
                string assetBundleName = Singleton<AssetBundleDependency>.Instance.GetAssetBundleNameByAssetPath(resPath);
                string[] dependencies = Singleton<AssetBundleDependency>.Instance.GetDirectDependencies(assetBundleName);
                if (dependencies != null)
                {
                    int num = dependencies.Length;
                    if (num > 0)
                    {
                        List<Resource> dependencyList = new List<Resource>();

                        for (int i = 0; i < num; i++)
                        {
                            if (dependencies[i] != null)
                            {
                                Resource dependency = GetResource(dependencies[i], null, null, null, ResourceType.ASSET_BUNDLE);
                                dependencyList.Add(dependency);
                            }
                        }

                        res.SetDependencies(dependencyList);
                    }
                }
            }

            // Only a C# handler can be queued from this path.
            AddListener(res, onComplete);
            _resLoader.LoadResource(res);

            return res;
        }

        public void OnResourceDone( Resource res, bool isSuccess )
		{
			List<ResourceListener> list;
			_completeHandlers.TryGetValue(res, out list);

			// The listeners are detached before they run, so each one fires at most once.
			RemoveAllListener( res );
			if( list != null && list.Count > 0 )
			{
				int num = list.Count;
				for( int i=0; i < num; i++ )
				{
					if( list[i] != null )
					{
						// Each listener is wrapped on its own, so an exception is logged and the
						// remaining listeners still run.
						try{
							list[i].InvokeCallback (res);
                        }catch( Exception e )
						{
						 	CLogger.LogError("Resource Handle Error=====>"+ res.ResPath +"@"+ e.Message + "@"+ e.StackTrace );
						}
					}
				}
                
			}
			//资源加载失败, 则直接删除 refCount = 0
			if( !isSuccess )
			{
				DestroyResource( res );
			}
		}
		
		/// <summary>
        /// 销毁资源
        /// </summary>
        /// <param name="resPath"></param>
		public void DestroyResource( string resPath)
		{
			Resource res;
			_resources.TryGetValue(resPath, out res);
			if( res != null )
			{
				DestroyResource( res );
			}
		}

        /// <summary>
        /// 销毁资源
        /// </summary>
        /// <param name="res"></param>
        public void DestroyResource(Resource res)
		{
			// Already destroyed resources are ignored.
			if(res.IsDestroy){//已经销毁
				return;
			}
			
			if(res.IsDone){

				// A finished resource is destroyed only when nothing beyond the cache holds it. A
				// count above 1 logs an error and leaves the entry in place.
				if( res.RefCount > 1 )
				{
					CLogger.LogError ("DestroyResource[resPath="+ res.ResPath +"],RefCount>1.");
				}else{
					_resources.Remove(res.ResPath);
					res.Destroy();
				}
				
            }else if( _resLoader.IsLoading(res)){
				RemoveAllListener( res );
            }else{
				// Not finished and not loading: it is removed from the registry and from the
				// loader, then destroyed.
				RemoveAllListener( res );
				_resources.Remove(res.ResPath);
				_resLoader.RemoveResource(res);
				res.Destroy();
			}
		}

		public void DestroyUnusedResources()
		{
			_destroyTmpList.Clear();
			_destroyTmpList.AddRange( _resources.Values );
			
			bool isNeedDestroy = true;
			int destroyCount = 0;
			int forCyCleCount = 0;
			string destroyPath = string.Empty;
			// Passes repeat until one destroys nothing, because destroying a resource releases its
			// dependencies and can bring them down to 1. Example: if B (count 2) comes before A in
			// the list, pass 1 skips B and destroys A, which drops B to 1. Pass 2 destroys B, and
			// pass 3 finds nothing, leaving forCyCleCount at 3.
			while(isNeedDestroy)
			{
				forCyCleCount++;
				isNeedDestroy = false;
				for(int i=0; i < _destroyTmpList.Count; i++)
				{
					Resource res = _destroyTmpList[i];
					if(res!=null && res.RefCount <= 1 && !res.IsDestroy){
						
						DestroyResource( res );
						isNeedDestroy = true;
						// Clearing the slot means each entry is handed to DestroyResource once.
						// This includes still-loading entries that DestroyResource leaves
						// registered, so the loop always ends.
						_destroyTmpList[i] = null;
						destroyCount ++;
					}
				}
			}
			_destroyTmpList.Clear();
			// After the registry is trimmed, Unity unloads assets nothing references any more, and
			// a managed collection follows.
			Resources.UnloadUnusedAssets();
			System.GC.Collect(); 
			
			if( CLogger.enableLog )
			{
				CLogger.Log("DestroyUnusedResources:" + destroyCount + ","+ forCyCleCount + ",time="   + ",paths:" + destroyPath);
			}
		}
		#endregion

		/// <summary>
		/// Delegates to the AssetAsyncLoader component created in Init.
		/// </summary>
		public void GetAssetAsync(Resource res , Action<UnityEngine.Object> callback = null, string assetName = null , Type assetType = null)
		{
			_assetAsyncLoader.GetAssetAsync(res, callback, assetName, assetType);
		}

		#region Dump
		public void DumpWithPattern(string pattern)
		{
			bool filterPattern = ( pattern != null && pattern.Length > 0 );
			if( filterPattern )
			{
				// Only the pattern is lowercased, not the keys, so a match needs the matching part
				// of a key to be lowercase.
				pattern = pattern.ToLower();
				CLogger.LogResource(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "----Dump resources[pattern="+ pattern +"] ----");
			}else{
				CLogger.LogResource(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "----Dump all resources[" + _resources.Count + "] ----");
			}

            // 按字母排序
            SortedList<string, Resource> list = new SortedList<string, Resource>();
            foreach( KeyValuePair<string, Resource> kvp in _resources)
            {
                if(!filterPattern || kvp.Key.Contains(pattern))
                {
                    list.Add(kvp.Key, kvp.Value);
                }
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Resource> kvp in list)
            {
                sb.Append(kvp.Key);
                sb.Append( "[refCount=" );
				sb.Append( kvp.Value.RefCount );
				sb.Append( ",bytesUnloaded=" );
				sb.Append( kvp.Value.bytesUnloaded );
				sb.Append("]\n");
            }
            CLogger.LogResource( sb.ToString() );
            list.Clear();
            list = null;
		}

		/// <summary>
		/// Same listing as DumpWithPattern without filtering, preceded by an optional scene line.
		/// </summary>
		public void Dump( string sceneName = null)
		{
            if (sceneName != null)
            {
                CLogger.LogResource("Scene:" + sceneName + "\n");
            }

            CLogger.LogResource(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "----Dump all resources[" + _resources.Count + "] ----");
            // 按字母排序
            SortedList<string, Resource> list = new SortedList<string, Resource>();
            foreach (KeyValuePair<string, Resource> kvp in _resources)
            {
                    list.Add(kvp.Key, kvp.Value);
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Resource> kvp in list)
            {
                sb.Append(kvp.Key);
                sb.Append("[refCount=");
                sb.Append(kvp.Value.RefCount);
                sb.Append(",bytesUnloaded=");
                sb.Append(kvp.Value.bytesUnloaded);
                sb.Append("]\n");
            }
            CLogger.LogResource(sb.ToString());
            list.Clear();
            list = null;
        }
        #endregion
    }
}
