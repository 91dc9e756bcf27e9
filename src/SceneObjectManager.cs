/*
 * Caches resources by asset path, keeps a pool of inactive instances for each resource, and
 * unloads a resource a set time after its last release. NewGameObject and NewTexture only return
 * something for a path that GetResource has registered and that has loaded successfully. The Del
 * calls start a countdown, and the New calls cancel it. Update runs the countdowns, and an expired
 * path is unloaded only when at most one reference to it is held.
 */
using Framework;
using UnityEngine;
using System.Collections.Generic;

public class SceneObjectManager
{
	/// <summary>
	/// This is a reference type so Update can lower a countdown while enumerating the dictionary,
	/// without assigning to the dictionary itself.
	/// </summary>
	private class FloatHolder
	{
		public float value;
		public FloatHolder(float val) { value = val; }
	}
	
	private static Dictionary<Resource, List<GameObject>> _freeObjects = new Dictionary<Resource, List<GameObject>>();
	
	private static Dictionary<string, Resource> _resources = new Dictionary<string, Resource>();
	private static int _objectLenMax = 10;
	
	public static float delayRecycleTime = 5;
	
	private static Dictionary<string, FloatHolder> _delayRecycleResources = new Dictionary<string, FloatHolder>();
	private static List<string> _removeRecycleKeys = new List<string>();
	
	public static Resource GetResource(string assetPath, ResourceListener.CompleteHandler onCompelete)
	{
		Resource res = null;
		// A registered resource that is unfinished or failed is requested again from ResourceCache
		// with the callback.
		if (_resources.TryGetValue(assetPath, out res))
		{
			if (res.IsDone && res.IsSuccess)
			{
				return res;
			}
			res = Singleton<ResourceCache>.Instance.GetResource(assetPath, onCompelete);
		}
		else
		{
			// An unregistered path is first looked up without starting a load; in both branches
			// the resource found is registered.
			res = Singleton<ResourceCache>.Instance.GetResourceNoLoadIfNotExists(assetPath);
			if (res != null && res.IsDone && res.IsSuccess)
			{
				_resources.Add(assetPath, res);
				return res;
			}
			res = Singleton<ResourceCache>.Instance.GetResource(assetPath, onCompelete);
			_resources.Add(assetPath, res);
		}
		
		return res;
	}
	
	public static GameObject NewGameObject(string assetPath)
	{
		Resource res = null;
		if (_resources.TryGetValue(assetPath, out res))
		{
			if (res.IsDone && res.IsSuccess)
			{
				if (_delayRecycleResources.ContainsKey(assetPath))
				{
					_delayRecycleResources.Remove(assetPath);
				}
				List<GameObject> gos = null;
				if (_freeObjects.TryGetValue(res, out gos))
				{
					if (gos.Count > 0)
					{
						// Pooled instances are taken from the front of the list and are handed
						// back still inactive, as DelGameObject left them.
						GameObject go = gos[0];
						gos.RemoveAt(0);
						return go;
					}
				}
				return UnityEngine.Object.Instantiate(res.GetMainAsset()) as GameObject;
			}
		}
		return null;
	}
	
	public static void DelGameObject(string assetPath, GameObject go)
	{
		Resource res = null;
		if (_resources.TryGetValue(assetPath, out res))
		{
			List<GameObject> gos = null;
			if (!_freeObjects.TryGetValue(res, out gos))
			{
				gos = new List<GameObject>();
				_freeObjects.Add(res, gos);
			}
			// At most _objectLenMax (10) instances are pooled per resource; any beyond that are
			// destroyed.
			if (gos.Count < _objectLenMax)
			{
				gos.Add(go);
				go.SetActive(false);
			}
			else
			{
				UnityEngine.Object.Destroy(go);
			}
			// Every release restarts the countdown at delayRecycleTime, which is 5 seconds unless
			// changed.
			FloatHolder val = null;
			if (!_delayRecycleResources.TryGetValue(assetPath, out val))
			{
				val = new FloatHolder(delayRecycleTime);
				_delayRecycleResources.Add(assetPath, val);
			}
			else
			{
				val.value = delayRecycleTime;
			}
		}
		else
		{
			if (go != null)
			{
				UnityEngine.Object.Destroy(go);
			}
		}
	}
	
	public static Texture2D NewTexture(string assetPath)
	{
		Resource res = null;
		if (_resources.TryGetValue(assetPath, out res))
		{
			if (res.IsDone && res.IsSuccess)
			{
				if (_delayRecycleResources.ContainsKey(assetPath))
				{
					_delayRecycleResources.Remove(assetPath);
				}
				return res.GetMainAsset() as Texture2D;
			}
		}
		return null;
	}
	
	public static void DelTexture(string assetPath, Texture2D tex)
	{
		Resource res = null;
		if (_resources.TryGetValue(assetPath, out res))
		{
			// A registered texture is the resource's main asset itself, so it is only scheduled
			// for unloading, never destroyed here.
			FloatHolder val = null;
			if (!_delayRecycleResources.TryGetValue(assetPath, out val))
			{
				val = new FloatHolder(delayRecycleTime);
				_delayRecycleResources.Add(assetPath, val);
			}
			else
			{
				val.value = delayRecycleTime;
			}
		}
		else
		{
			if (tex != null)
			{
				UnityEngine.Object.Destroy(tex);
			}
		}
	}
	
	public static void UnLoadResources(string assetPath)
	{
		Resource res = null;
		if (_resources.TryGetValue(assetPath, out res))
		{
			if (UnLoadResource(res))
			{
				_resources.Remove(assetPath);
			}
		}
	}
	
	private static bool UnLoadResource(Resource res)
	{
		// While more than one reference is held, the resource stays loaded and registered, and
		// false is returned.
		if (res.RefCount <= 1)
		{
			DestroyGameObjects(res);
			Singleton<ResourceCache>.Instance.DestroyResource(res);
			return true;
		}
		return false;
	}
	
	private static void DestroyGameObjects(Resource res)
	{
		List<GameObject> gos = null;
		if (_freeObjects.TryGetValue(res, out gos))
		{
			for (int i = 0; i < gos.Count; ++i)
			{
				UnityEngine.Object.Destroy(gos[i]);
			}
			_freeObjects.Remove(res);
		}
	}
	
	public static void Update()
	{
		if (_delayRecycleResources.Count > 0)
		{
			// With delayRecycleTime at 5 and 0.5-second frames, a path reaches zero on the tenth
			// frame after its last release.
			foreach (var p in _delayRecycleResources)
			{
				p.Value.value -= Time.deltaTime;
				if (p.Value.value <= 0)
				{
					_removeRecycleKeys.Add(p.Key);
				}
			}
			// Expired keys are collected first because the dictionary cannot change during
			// enumeration; each one leaves the countdown even if its unload was refused.
			if (_removeRecycleKeys.Count > 0)
			{
				for (int i = 0; i < _removeRecycleKeys.Count; ++i)
				{
					UnLoadResources(_removeRecycleKeys[i]);
					_delayRecycleResources.Remove(_removeRecycleKeys[i]);
				}
				_removeRecycleKeys.Clear();
			}
		}
	}
	
	public static void Clear()
	{
		foreach (var p in _resources)
		{
			// Resources still referenced elsewhere stay loaded but lose their pooled instances;
			// every path is forgotten afterwards.
			if (!UnLoadResource(p.Value))
			{
				DestroyGameObjects(p.Value);
			}
		}
		_resources.Clear();
		_delayRecycleResources.Clear();
		_removeRecycleKeys.Clear();
	}
}
