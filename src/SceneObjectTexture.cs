/*
 * A scene object that loads a second resource, a texture, next to its prefab and puts it on a
 * material of its own. Showing retains the texture resource, and hiding releases it and hands the
 * texture to SceneObjectManager for delayed unloading. The texture is applied once both the prefab
 * instance and the texture are ready, whichever finishes last.
 */
using UnityEngine;
using Framework;

public class SceneObjectTexture : SceneObjectBase
{
	private string _texturePath;
	private Resource _resourceTex;
	private Texture2D _texture;
	private Material _material;
	
	public SceneObjectTexture(string texturePath, string assetPath, Vector3 position, Vector3 scale, Vector3 rotate, Vector2 size, float sizeCenter, ElementLayer elementLayer)
		: base(assetPath, position, scale, rotate, size, sizeCenter, elementLayer)
	{
		_texturePath = texturePath;
	}
	
	public override bool OnVisible(Transform parent)
	{
		base.OnVisible(parent);
		
		if (_texture == null)
		{
			if (_resourceTex == null)
			{
				_resourceTex = SceneObjectManager.GetResource(_texturePath, OnTextureResourcesLoadDone);
				_resourceTex.Retain();
			}
			// The handler also runs right away, so a resource that has already finished is applied
			// without waiting.
			OnTextureResourcesLoadDone(_resourceTex);
		}
		else
		{
			ApplyTexture();
		}
		
		return false;
	}
	
	public override void OnInVisible()
	{
		base.OnInVisible();
		
		// Hiding gives up the hold taken in OnVisible and starts the texture's delayed unload.
		if (_resourceTex != null)
		{
			_resourceTex.Release();
			_resourceTex = null;
		}
		if (_texture != null)
		{
			SceneObjectManager.DelTexture(_texturePath, _texture);
			_texture = null;
		}
	}
	
	protected override void OnResourcesLoadDone(Resource res)
	{
		base.OnResourcesLoadDone(res);
		ApplyTexture();
	}
	
	private void ApplyTexture()
	{
		// This needs both the instance and the texture, so both load handlers call it.
		if (_texture != null && _gameObject != null && _isVisible)
		{
			Renderer r = _gameObject.GetComponentInChildren<Renderer>();
			// A material of its own is built on the first apply and reused, so the texture does not
			// change the prefab's shared material for other instances.
			if (_material == null)
			{
				_material = new Material(r.sharedMaterial.shader);
			}
			r.sharedMaterial = _material;
			r.sharedMaterial.mainTexture = _texture;
		}
	}
	
	private void OnTextureResourcesLoadDone(Resource res)
	{
		if (_isDestroyed)
		{
			if (_resourceTex != null)
			{
				_resourceTex.Release();
				_resourceTex = null;
			}
			return;
		}

		if (_resourceTex != null && _resourceTex.IsDone && _isVisible)
		{
			if (_resourceTex.IsSuccess)
			{
				_texture = SceneObjectManager.NewTexture(_texturePath);
				ApplyTexture();
			}
			else
			{
				// A failed load is released and cleared so that the next OnVisible requests it
				// again.
				_resourceTex.Release();
				_resourceTex = null;
			}
		}
	}
}
