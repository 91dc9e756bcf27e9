/*
 * Holds one loaded item (an asset bundle, raw bytes, text, a texture or an audio clip) together
 * with its load state, reference count and the bundles it depends on. A loader fills it through
 * SetWWWAsset or the Set methods and then sets IsDone and ErrorText; the getters return content
 * only once IsSuccess is true. For bundles, GetAsset and GetAssetAsync pull an asset out of the
 * bundle. When the bundle holds a single asset that few other bundles reference, that asset is
 * cached in _assetObject and the bundle's file data is dropped with Unload(false). _asyncRequest
 * is shared state: coroutines wait on it so that only one async asset load runs per resource.
 * Destroy releases the dependencies and unloads everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using System.Diagnostics;

namespace Framework
{
	public class Resource
	{
		public static readonly int MAX_TRY_COUNT = 3;
		/// <summary>
		/// Selects which field SetWWWAsset fills and which branch the getters take; it defaults to
		/// a bundle.
		/// </summary>
		protected int _resType = ResourceType.ASSET_BUNDLE;
		protected int _tryLoadCount = 0;
		protected string _errorText;
		protected bool _isDone;
		/// <summary>
		/// Changed only by Retain and Release. ResourceCache treats a value of 1 as "held by the
		/// cache alone".
		/// </summary>
		protected int _refCount = 0;
		protected bool _bytesUnloaded = false;             //是否卸载Bundle文件的Bytes流
		protected string _resPath = string.Empty;
		/// <summary>
		/// Non-null while a LoadAssetAsync on this bundle is in flight. PreloadAssetBundleAsset and
		/// GetAssetAsync spin on it before starting their own request, so a second request never
		/// overwrites one that is still running.
		/// </summary>
		protected AssetBundleRequest _asyncRequest = null;
		protected string _assetString;
		protected byte[] _assetBytes = null;
		protected UnityEngine.Object _assetObject = null;
        protected AssetBundle _assetBundle = null;
        protected UnityEngine.Object _directObject = null;
        /// <summary>
        /// Each entry is retained once in SetDependencies and released once in Destroy.
        /// </summary>
        protected List<Resource> _dependencies = null;
        /// <summary>
        /// Only used to time the preload for the log line.
        /// </summary>
        private Stopwatch stopWatch = new Stopwatch();
        
		public Resource()
		{ }

		public bool bytesUnloaded 
		{
			get
			{
				// Non-bundle types have no bundle data to drop, so they always report true.
				if( _resType != ResourceType.ASSET_BUNDLE )
				{
					return true;
				}
				return _bytesUnloaded;
			}
		}
		
		public AssetBundle assetBundle
		{
			get
			{
				return _assetBundle;
			}
		}
		
		public UnityEngine.Object DirectObject
		{
			get
			{
				return _directObject;
			}
		}

		public UnityEngine.Object AssetObject
		{
			get
			{
				return _assetObject;
			}
		}
		
		public string ResPath
		{
			get
			{
				return _resPath;
			}
			set{
				_resPath = value;
			}
		}
		
		public int ResType
		{
			get
			{
				return _resType;
			}
			set{
				_resType = value;
			}
		}
		
		public bool IsDestroy
		{
			get
			{
				return _isDestroy;
			}
		}

		public int TryLoadCount
		{
			get
			{
				return _tryLoadCount;
			}
			set{
				_tryLoadCount = value;
			}
		}

		public string ErrorText
		{
			get
			{
				return _errorText;
			}
			set{
				_errorText = value;
			}
		}

		public bool IsDone
		{
			get
			{
				return _isDone;
			}
			set
			{
				_isDone = value;
			}
		}
		
		public bool IsSuccess
		{
			get
			{
				// A null or empty ErrorText counts as no error. Before IsDone is set, this is
				// false whatever the text is.
				return IsDone && string.IsNullOrEmpty(ErrorText);
			}
		}
		
		public int RefCount
		{
			get
			{
				return _refCount;
			}
		}

		public bool NeedPreLoad;//是否需要预加载Asset, 主要Bundle包，例如log 音频包等，需要预加载，否则AssetBundle的AssetObject为null
		protected bool _isDestroy = false;
		
		#region Set Asset
		public void SetWWWAsset(WWW www)
		{
			// Reads only the property that matches the type. A type value outside the five
			// constants leaves every field unchanged.
			if( _resType == ResourceType.ASSET_BUNDLE )
			{
				_assetBundle  = www.assetBundle;
			}else if(_resType == ResourceType.BYTES){
				_assetBytes = www.bytes;
			}else if( _resType == ResourceType.TEXT )
			{
				_assetString = www.text;
			}else if( _resType == ResourceType.AUDIO_CLIP )
			{
                _assetObject = www.GetAudioClip();
            }
            else if( _resType == ResourceType.TEXTURE )
			{
				_assetObject = www.texture;
			}
		}

		/// <summary>
		/// The same for a finished UnityWebRequest's handler: a bundle from a bundle handler, bytes or
		/// text from any handler. A plain handler holds no texture or clip, so those types and any
		/// other type value leave every field untouched.
		/// </summary>
		public void SetWWWAsset(UnityEngine.Networking.DownloadHandler handler)
		{
			if( _resType == ResourceType.ASSET_BUNDLE )
			{
				// For bundle types the handler must be a DownloadHandlerAssetBundle; any other
				// handler makes this cast throw InvalidCastException.
				_assetBundle = ((UnityEngine.Networking.DownloadHandlerAssetBundle)handler).assetBundle;
			}else if(_resType == ResourceType.BYTES){
				_assetBytes = handler.data;
			}else if( _resType == ResourceType.TEXT )
			{
				_assetString = handler.text;
			}
		}

        //不会立即加载
        public void SetAssetBundle(AssetBundle ab)
        {
            _assetBundle = ab;
        }

        public void SetBytes(byte[] b)
		{
			_assetBytes = b;
		}

		public void SetText(string txt)
		{
			_assetString = txt;
		}

		public void SetTexture(Texture2D tex)
		{
			_assetObject = tex;
		}

		public void SetAudioClip(AudioClip clip)
		{
			_assetObject = clip;
		}

        /// <summary>
        /// Coroutine that calls the callback exactly once on every path. It only loads something
        /// when the bundle is present and NeedPreLoad is set.
        /// </summary>
        public IEnumerator PreloadAssetBundleAsset(Action<Resource> callback)
        {
            if (_assetBundle != null && NeedPreLoad)//可能ab包还未吧asset读取到内存
            {
                string[] arr = _assetBundle.GetAllAssetNames();
                // Proceeds only for a one-asset bundle that is referenced by fewer than two other
                // bundles and has nothing cached yet. For example, a reference count of 1 caches
                // the asset but keeps the bundle data, while a count of 0 also unloads the data.
                if (arr.Length == 1 && Singleton<AssetBundleDependency>.Instance.GetReferencedCount(ResPath) < 2 && _assetObject == null)
                {//只有一个Asset的Bundle文件可以直接判断如果已经加载过即引用大于1不用继续加载
                    //节约流程
                    while (_asyncRequest != null)
                    {
                        // Waits for another coroutine's async load on this bundle to finish.
                        yield return null;
                    }
                    // While this coroutine waited, another caller may have cached the asset or
                    // dropped the bundle data; in that case it returns without loading.
                    if (_assetObject != null || _bytesUnloaded)
                    {
                        callback(this);
                        yield break;
                    }
                    stopWatch.Reset();
                    stopWatch.Start();
                    string assetName = arr[0];
                    _asyncRequest = _assetBundle.LoadAssetAsync(assetName);
                    yield return _asyncRequest;
                    if (_asyncRequest.isDone)
                    {
                        _assetObject = _asyncRequest.asset;
                        _asyncRequest = null;
                        // The bundle data is dropped only when no other bundle references this
                        // one, and never when the asset is an AudioClip.
                        if (Singleton<AssetBundleDependency>.Instance.GetReferencedCount(ResPath) < 1 && (!(_assetObject is AudioClip)))
                            UnloadBinaryBytes();
                        if (CLogger.enableLog)
                        {
                            CLogger.Log(ResPath + " instance: @" + stopWatch.ElapsedMilliseconds + "ms");
                        }
                    }
                }
            }
            callback(this);
        }

        public void SetDirectAsset(UnityEngine.Object obj)
        {
            _directObject = obj;
        }

        #endregion

        #region Get Asset

        /// <summary>
        /// Returns the downloaded string first, then the text of a direct TextAsset. It returns
        /// null for a failed or unfinished load and for any type other than TEXT.
        /// </summary>
        public string GetText()
		{
			if( !IsSuccess )
			{
				return null;
			}
			if( _resType == ResourceType.TEXT )
			{
				if( _assetString != null )
				{
					return _assetString;
					
				}else if( _directObject != null ){
					TextAsset asset = _directObject as TextAsset;
					return asset.text;
				}
				
				return _assetString;
			}
			return null;
		}

		/// <summary>
		/// Same selection as GetText for the BYTES type: downloaded bytes first, then the bytes of
		/// a direct TextAsset.
		/// </summary>
		public byte[] GetBytes()
		{
			if( !IsSuccess )
			{
				return null;
			}

			if( _resType == ResourceType.BYTES )
			{
				if( _assetBytes != null )
				{
					return _assetBytes;
				}else if( _directObject != null )
                {
					TextAsset asset = _directObject as TextAsset;
					return asset.bytes;
				}
			}
			return null;
		}

		public UnityEngine.Object[] GetAllAssets()
		{
			if( !IsSuccess )
			{
				return null;
			}
			
			// In bundle mode with a loaded bundle, returns every asset in it. Otherwise it wraps
			// GetAsset's single result in an array, or returns null when that result is null.
			if( _resType == ResourceType.ASSET_BUNDLE && ResourceCache.Instance.resLoadMode != ResourceLoadMode.DIRECT && _assetBundle != null )
			{
				return _assetBundle.LoadAllAssets();
			}
			
			UnityEngine.Object asset = this.GetAsset();
			if( asset != null)
			{
				return new UnityEngine.Object[]{asset};
			}
			
			return null;
		}

		/// <summary>
		/// Coroutine counterpart of GetAsset. Before touching the bundle, it also waits for every
		/// dependency to finish and for any in-flight request to end.
		/// </summary>
		public IEnumerator GetAssetAsync( string assetName = null, Type assetType = null, Action<UnityEngine.Object> callback = null)
		{
			// On a failed or unfinished load the callback gets null at once.
			if (!IsSuccess)
			{
                if (callback != null) callback(null);
                yield break;
			}

            UnityEngine.Object asset = null;
			
			if( _resType == ResourceType.ASSET_BUNDLE )
			{
				if( ResourceCache.Instance.resLoadMode != ResourceLoadMode.DIRECT )
				{
                    if (_dependencies != null && _dependencies.Count > 0)
                    {
                        // When a dependency is not done yet, the loop yields a frame and
                        // decrements i, so the same index is checked again. The loop ends only
                        // once every dependency reports IsDone.
                        for (int i = 0; i < _dependencies.Count; i++)
                        {
                            if (!_dependencies[i].IsDone)
                            {
                                yield return null;
                                --i;
                            }
                        }
                    }

                    while (_asyncRequest != null)
                    {
                        yield return null;
                    }

                    // Loads from the bundle only while nothing is cached. After _assetObject is
                    // set, later calls take the else branch and return it directly.
                    if (_assetBundle != null && _assetObject == null)
                    {
                        string[] arr = _assetBundle.GetAllAssetNames();
                        if (assetName == null )
                        {
                            // With no name given, a multi-asset bundle first tries the name that
                            // FileUtils derives from ResPath. If that load yields null, or the
                            // bundle has one asset, it falls back to the first entry of
                            // GetAllAssetNames.
                            if(arr.Length > 1)
                            {
                                assetName = Singleton<FileUtils>.Instance.GetAssetNameInBundle(ResPath);
                                _asyncRequest = _assetBundle.LoadAssetAsync(assetName);
                                yield return _asyncRequest;
                                var temp = _asyncRequest;
                                if (temp.isDone)
                                {
                                    asset = temp.asset;
                                }
                                _asyncRequest = null;
                            }
                            
                            if(asset == null)
                            {
                                _asyncRequest = _assetBundle.LoadAssetAsync(arr[0]);
                                yield return _asyncRequest;
                                if (_asyncRequest.isDone)
                                {
                                    asset = _asyncRequest.asset;
                                }
                                _asyncRequest = null;
                            }
                        }
                        else
                        {
                            // An explicit name is mapped through FileUtils first; the type narrows
                            // the lookup only when one is supplied.
                            assetName = Singleton<FileUtils>.Instance.GetAssetNameInBundle(assetName);

                            if (assetType != null)
                            {
                                _asyncRequest = _assetBundle.LoadAssetAsync(assetName, assetType);
                                yield return _asyncRequest;
                                if (_asyncRequest.isDone)
                                {
                                    asset = _asyncRequest.asset;
                                }
                                _asyncRequest = null;
                            }
                            else
                            {
                                _asyncRequest = _assetBundle.LoadAssetAsync(assetName);
                                yield return _asyncRequest;
                                if (_asyncRequest.isDone)
                                {
                                    asset = _asyncRequest.asset;
                                }
                                _asyncRequest = null;
                            }
                        }

                        int count = arr.Length;
                        //只有一个Asset的Bundle文件并且没有被引用才可以卸载资源
                        if (count == 1 && Singleton<AssetBundleDependency>.Instance.GetReferencedCount(ResPath) < 2)
                        {
                            _assetObject = asset;
                            if (Singleton<AssetBundleDependency>.Instance.GetReferencedCount(ResPath) < 1 && (!(_assetObject is AudioClip)))
                                UnloadBinaryBytes();
                        }
                    }
                    else
                    {
                        asset = _assetObject;
                    }
				}else{
					// In DIRECT mode the asset was supplied earlier through SetDirectAsset.
					asset = _directObject;
				}
			}
			else
			{
				// Non-bundle types prefer a texture or clip set from a download, and fall back to
				// the direct object.
				if( _assetObject != null)
				{
					asset = _assetObject;
				}else{
					asset = _directObject;
				}
			}
			
			// The callback may receive null, for example when the bundle holds no asset with the
			// requested name.
			if (callback != null) callback(asset);		
		}

		public UnityEngine.Object GetMainAsset()
		{
			return GetAsset();
		}
		
		/// <summary>
		/// Synchronous version with the same name resolution and caching rule. It neither waits for
		/// dependencies nor checks _asyncRequest.
		/// </summary>
		public UnityEngine.Object GetAsset(string assetName = null, Type assetType = null)
		{
			if( !IsSuccess )
			{
				return null;
			}

            UnityEngine.Object asset = null;
			
			if( _resType == ResourceType.ASSET_BUNDLE )
			{
				if( ResourceCache.Instance.resLoadMode != ResourceLoadMode.DIRECT )
				{
					if( _assetBundle != null && _assetObject == null)
					{
                        string[] arr = _assetBundle.GetAllAssetNames();
                        if (assetName == null)
                        {
                            if(arr.Length > 1)
                            {
                                assetName = Singleton<FileUtils>.Instance.GetAssetNameInBundle(ResPath);
                                asset = _assetBundle.LoadAsset(assetName);
                            }
                            if(asset == null)
                            {
                                asset = _assetBundle.LoadAsset(arr[0]);
                            }
                            
                        }
                        else
                        {
                            assetName = Singleton<FileUtils>.Instance.GetAssetNameInBundle(assetName);
                            if (assetType != null)
                            {
                               asset = _assetBundle.LoadAsset (assetName,assetType);
                            }else{
                               asset = _assetBundle.LoadAsset (assetName);
                            }
                        }

                        int count = arr.Length;
                        //只有一个Asset的Bundle文件并且没有被引用才可以卸载资源
                        if (count == 1 && Singleton<AssetBundleDependency>.Instance.GetReferencedCount(ResPath) < 2)
                        {
                            _assetObject = asset;
                            if (Singleton<AssetBundleDependency>.Instance.GetReferencedCount(ResPath) < 1 && (!(_assetObject is AudioClip)))
                                UnloadBinaryBytes();
                        }
                    }else{
						asset = _assetObject;
					}
				}else{
					asset = _directObject;
				}
			}else{
				if( _assetObject != null)
				{
					asset = _assetObject;
				}else{
					asset = _directObject;
				}
			}
			
			return asset;
		}

		public void UnloadBinaryBytes()
		{
			if( _assetBundle != null && !_bytesUnloaded )
			{
				// Unload(false) frees the bundle's file data but keeps the assets already loaded
				// from it. The flag turns repeat calls into no-ops, and _assetBundle stays set, so
				// Destroy still calls Unload(true) on it.
				_assetBundle.Unload(false);
				_bytesUnloaded = true;
			}
		}
        
        #endregion

        public void Retain()
		{
            ++_refCount;
		}

		public void Release()
		{
			// The count never goes below zero; surplus Release calls are ignored.
			if( _refCount>0 )
			{
                --_refCount;
			}
		}

		/// <summary>
		/// Keeps the given list and retains each entry once; Destroy later releases the same
		/// entries.
		/// </summary>
		public void SetDependencies(List<Resource> dependencies)
		{
			_dependencies = dependencies;
			if( _dependencies != null )
			{
				int num = _dependencies.Count;
				for( int i=0; i < num; i++ )
				{	
					_dependencies[i].Retain();
				}
			}
		}
		
		public List<Resource> GetDependencies()
		{
            // When there are no dependencies it returns a fresh empty list, so callers can iterate
            // without a null check.
            return _dependencies != null ? _dependencies : new List<Resource>();
		}

		/// <summary>
		/// Returns the first dependency whose path matches exactly, or null.
		/// </summary>
		public Resource GetDependencies(string depenPath)
		{
			if(_dependencies != null)
			{
				foreach(var p in _dependencies)
				{
					if(p.ResPath==depenPath)
						return p;
				}
			}
			return null;
		}
		
		public void Destroy()
		{
			// Repeat calls return at once, so dependencies are released only once.
			if( _isDestroy )
				return;
			
			_isDestroy = true;

			if( _dependencies != null )
			{
				int num = _dependencies.Count;
				for( int i=0; i < num; i++ )
				{
					_dependencies[i].Release();
				}
				_dependencies = null;
			}
			if( _assetObject != null )
			{
				// Assets taken from a bundle are not destroyed one by one here; the Unload(true)
				// below destroys them together with the bundle.
				if( ResType != ResourceType.ASSET_BUNDLE )//asset类型, 统一释放	
                    UnityEngine.Object.Destroy( _assetObject );
                _assetObject = null;
			}
            if (_directObject != null)
            {
                _directObject = null;
            }

            if (_assetBundle != null)
            {
                _assetBundle.Unload(true);
                _assetBundle = null;
            }
            // Set so that bytesUnloaded reports true after destruction, even for a bundle that was
            // never partly unloaded.
            _bytesUnloaded = true;
			_assetBytes = null;
			_assetString = null;
        }

	}
}
