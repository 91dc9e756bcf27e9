/*
 * Downloads an image through WWWImageCache and wraps the texture in a new sprite on the sibling
 * Image. The cached resource stays retained while the image is shown. SetImage tears down any
 * earlier resource before requesting a new URL. If a load fails, the request is retried every five
 * seconds until it succeeds or DestroyOldBG cancels it. DestroyOldBG is reached from SetImage,
 * ClearImage and OnDestroy; it destroys the sprites it created, releases the resource and
 * unregisters the pending callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


namespace Framework
{
    [RequireComponent(typeof(Image))]
    public class ImageWWW : MonoBehaviour
    {

        private WWWImageResource _resource;

        public static ImageWWW Get(GameObject go)
        {
            return go.GetComponent<ImageWWW>() ?? GameObjectUtil.AddComponentOnce<ImageWWW>(go);
        }

        private Image m_image;
        public Image image
        {
            get
            {
                return m_image ?? (m_image = GetComponent<Image>());    
            }
        }

        //原来的url
        string _bgUrl;

        Action _onBGLoaded;
        public void SetImage(string url,Action onBGLoaded = null)
        {
            if (image == null || string.IsNullOrEmpty(url) || _bgUrl == url)
            {
                return;
            }
            if(_resource != null)
            {
                DestroyOldBG();
            }

            this._onBGLoaded = onBGLoaded;
           
            _bgUrl = url;
            // The returned resource is stored now, but Retain is called only in OnResourceLoaded
            // once the load succeeds.
            _resource = SingletonMonoBehaviour<WWWImageCache>.Instance.GetResource(_bgUrl,OnResourceLoaded);
        }

        public void ClearImage()
        {
            DestroyOldBG();
        }

        void  OnResourceLoaded(WWWImageResource res)
        {
            if (res.IsSuccess)
            {
                _resource = res;
                _resource.Retain();
                Texture2D tex = res.tex2D;
                ///-  至少游戏里要默认0,0，不然对齐的问题就太多了
                Sprite sp = Sprite.Create(tex,new Rect(0,0,tex.width,tex.height), new Vector2(0, 0));

                image.sprite = sp;
                image.enabled = true;

				if(_onBGLoaded != null) {
					_onBGLoaded();
					_onBGLoaded = null;
				}
            }
            else
            {
                // The retry is invoked by name after five seconds. _DelayLoad registers
                // OnResourceLoaded again, so each new failure schedules another attempt.
                Invoke("_DelayLoad", 5f);
            }
        }

        void _DelayLoad()
        {
            _resource = SingletonMonoBehaviour<WWWImageCache>.Instance.GetResource(_bgUrl, OnResourceLoaded);
        }

        void DestroyOldBG()
        {
            // Cancelling first stops a pending retry from reloading an address that is being
            // dropped.
            CancelInvoke("_DelayLoad");
            if (image != null)
            {
                // Sprites are destroyed and the resource released only after a successful load,
                // which pairs this Release with the single Retain in OnResourceLoaded.
                if(_resource != null && _resource.IsSuccess)
                {
                    GameObjectUtil.Destroy (image.overrideSprite);
                    GameObjectUtil.Destroy (image.sprite);
                    image.overrideSprite = null;
                    image.sprite = null;

                    _resource.Release();
                    _resource = null;
                }
                // Unregistering is skipped when WWWImageCache.Exists reports no cache.
                if (_bgUrl != null && SingletonMonoBehaviour<WWWImageCache>.Exists)
                {
                    SingletonMonoBehaviour<WWWImageCache>.Instance.RemoveListener(_bgUrl, OnResourceLoaded);
                }
            }
            _bgUrl = null;
            _onBGLoaded = null;
        }

        void OnDestroy()
        {
            DestroyOldBG();
        }
    }
}
