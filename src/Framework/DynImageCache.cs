/*
 * Shares one sprite per image URL among any number of UI Image components. _resDict maps each URL
 * to a shared entry, _useFlags maps each Image to the entry it shows, and _reqCallbacks holds size
 * callbacks still waiting for a load. SetImage binds an Image, either reusing an already built
 * sprite at once or requesting the URL from ResourceCache on first use. OnIconResLoaded builds the
 * sprite from the loaded texture and pushes it to every bound Image, or drops the entry if the
 * load failed. ClearImage unbinds an Image, and ReleaseAllUnused frees entries that no Image uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Framework
{
    public class DynImageCache : Singleton<DynImageCache>
    {

        // 创建图片缓存，注意清除,保持图片对象,资源对象key关系
        private Dictionary<string, DynImageResource> _resDict = new Dictionary<string, DynImageResource>();
        /// <summary>
        /// Each Image is bound to at most one entry; this map is how a rebind or clear finds the
        /// entry's user list.
        /// </summary>
        private Dictionary<Image, DynImageResource> _useFlags = new Dictionary<Image, DynImageResource>();
        /// <summary>
        /// Per-Image callbacks that receive the texture width and height; each is removed once
        /// invoked or when its Image is unbound.
        /// </summary>
        private Dictionary<Image, Action<float, float>> _reqCallbacks = new Dictionary<Image, Action<float, float>>();
        /// <summary>
        /// Reused scratch list, because entries cannot be removed from _resDict while it is being
        /// enumerated.
        /// </summary>
        private List<string> _toDelete = new List<string>();


        /// <summary>
        /// 释放所有闲置的图片资源
        /// </summary>
        public void ReleaseAllUnused()
        {
            foreach (var kvp in _resDict)
            {
                DynImageResource dynImgRes = kvp.Value;
                if (dynImgRes.users.Count == 0)
                {
                    // res is set only after a successful load, so null means the request is still
                    // pending; removing the listener stops the result from reaching a deleted
                    // entry.
                    if (dynImgRes.res == null)
                    {
                        Singleton<ResourceCache>.Instance.RemoveListener(kvp.Key, OnIconResLoaded);
                    }
                    else
                    {
                        // 释放
                        GameObjectUtil.Destroy(dynImgRes.sprite);
                        // Gives back the retain taken in OnIconResLoaded after the sprite is
                        // destroyed.
                        dynImgRes.res.Release();
                        dynImgRes.sprite = null;
                        dynImgRes.res = null;
                    }
                    dynImgRes.users = null;
                    _toDelete.Add(kvp.Key);
                }
            }

            {
                int len = _toDelete.Count;
                for(int i=0;i<len;i++)
                {
                    // Removals happen here, after the enumeration above has finished.
                    _resDict.Remove(_toDelete[i]);
                }
            }

            _toDelete.Clear();

        }



        /// <summary>
        /// 清除image图片
        /// </summary>
        /// <param name="image"></param>
        public void ClearImage(Image image)
        {
            // The Image is hidden and cleared even when it was never bound through this cache.
            image.enabled = false;

            image.overrideSprite = null;
            image.sprite = null;

            if (_useFlags.ContainsKey(image) == true)
            {
                //查询key
                DynImageResource dynImgRes;
                _useFlags.TryGetValue(image, out dynImgRes);

                dynImgRes.users.Remove(image);
                _useFlags.Remove(image);
                _reqCallbacks.Remove(image);
            }
        }


        /// <summary>
        /// 设置image的图片，如果url为空，清除之前的图片。
        /// </summary>
        /// <param name="image"></param>
        /// <param name="iconUrl"></param>
        public void SetImage(Image image, string iconUrl, Action<float, float> callback = null)
        {

            if (string.IsNullOrEmpty(iconUrl))
            {
                ClearImage(image);
                return;
            }

            //是否将要替换原url中的图片
            if (_useFlags.ContainsKey(image) == true)
            {
                //查询key
                DynImageResource pDynImgRes;
                _useFlags.TryGetValue(image, out pDynImgRes);
                // Rebinding the same URL does nothing, and the new callback is neither stored nor
                // invoked.
                if (iconUrl == pDynImgRes.url)
                {
                    return;
                }

                pDynImgRes.users.Remove(image);
                _useFlags.Remove(image);
                _reqCallbacks.Remove(image);
            }


            // The Image stays hidden until a sprite is assigned, either below or in
            // OnIconResLoaded.
            image.enabled = false;
            image.sprite = null;

            DynImageResource dynImgRes = null;
            _resDict.TryGetValue(iconUrl, out dynImgRes);
            if (dynImgRes == null)
            {
                dynImgRes = new DynImageResource();
                dynImgRes.url = iconUrl;

                dynImgRes.users.Add(image);
                _useFlags.Add(image, dynImgRes);

                if (callback != null)
                {
                    _reqCallbacks.Add(image, callback);
                }

                // OnIconResLoaded looks the entry up by res.ResPath, so the entry must be stored
                // under the URL before the request is made.
                _resDict.Add(iconUrl, dynImgRes);
                Singleton<ResourceCache>.Instance.GetResource(iconUrl, OnIconResLoaded);

            }
            else
            {
                dynImgRes.users.Add(image);

                _useFlags.Add(image, dynImgRes);

                //已经加载完成了
                if (dynImgRes.res != null)
                {
                    // 手动先把sprite置空，Unity 2017.1.1f1 硬件加速时，reload同样的texture，sprite不刷新
                    image.sprite = null;
                    image.sprite = dynImgRes.sprite;
                    image.enabled = true;

                    // 回调 传入宽高
                    if (callback != null) callback(dynImgRes.sprite.texture.width, dynImgRes.sprite.texture.height);
                }
                else
                {
                    // 异步在加载过程
                    if (callback != null)
                    {
                        // The load is still pending for another Image, so this callback waits in
                        // _reqCallbacks and no new request is sent.
                        _reqCallbacks.Add(image, callback);
                    }
                }
            }
        }






        private void OnIconResLoaded(Resource res)
        {
            if (res.IsSuccess == true)
            {
                DynImageResource dynImgRes;
                _resDict.TryGetValue(res.ResPath, out dynImgRes);

                dynImgRes.res = res;
                // The entry holds this reference until ReleaseAllUnused destroys the sprite and
                // releases it.
                dynImgRes.res.Retain();


                Texture2D tex2D = res.GetAsset() as Texture2D;
                // The sprite covers the whole texture, with its pivot at the bottom-left and 100
                // pixels per unit; a 256 by 128 texture becomes 2.56 by 1.28 world units.
                dynImgRes.sprite = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), new Vector2(0, 0), 100);

                int leng = dynImgRes.users.Count;
                for (int i = 0; i < leng; ++i)
                {
                    // 手动先把sprite置空，Unity 2017.1.1f1 硬件加速时，reload同样的texture，sprite不刷新
                    dynImgRes.users[i].sprite = null;
                    dynImgRes.users[i].sprite = dynImgRes.sprite;
                    dynImgRes.users[i].enabled = true;

                    // 回调
                    if (_reqCallbacks.ContainsKey(dynImgRes.users[i]))
                    {
                        _reqCallbacks[dynImgRes.users[i]].Invoke(dynImgRes.sprite.texture.width, dynImgRes.sprite.texture.height);
                        _reqCallbacks.Remove(dynImgRes.users[i]);
                    }
                }
            }
            else
            {
                // A failed load drops the entry and unbinds its images, so a later SetImage
                // requests it again.
                DynImageResource dynImgRes;
                if (_resDict.TryGetValue(res.ResPath, out dynImgRes) && dynImgRes.res == null)
                {
                    int leng = dynImgRes.users.Count;
                    for (int i = 0; i < leng; ++i)
                    {
                        _useFlags.Remove(dynImgRes.users[i]);
                        _reqCallbacks.Remove(dynImgRes.users[i]);
                    }
                    dynImgRes.users.Clear();
                    _resDict.Remove(res.ResPath);
                }
            }
        }
    }
}
