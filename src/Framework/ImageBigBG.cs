/*
 * Loads a background image by URL into the sibling Image through the shared DynImageCache. It
 * reports the loaded width and height to one pending C# callback, one pending Lua function, or
 * both. Each SetImage overload does nothing when the Image is missing, the URL is empty, or the
 * URL equals the current one. Otherwise it records the URL and callback and passes the Image to
 * the cache along with OnResourceLoaded. When loading finishes, the stored wrap mode is applied to
 * the texture, and each callback runs once and is then cleared. ClearImage and OnDestroy both go
 * through DestroyOldBG, which removes the Image from the cache and resets the URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LuaInterface;

namespace Framework
{
    [RequireComponent(typeof(Image))]
    public class ImageBigBG : MonoBehaviour
    {
        public string bgUrl;
        private Action<float, float> onBGLoaded;

        private LuaFunction onBGLoadedHandler;
        private LuaTable  onBGLoadedHandlerTarget;

        /// <summary>
        /// Kept in a field so SetWrapMode can be called before any texture exists. OnResourceLoaded
        /// applies the value once the sprite arrives.
        /// </summary>
        private TextureWrapMode wrapMode = TextureWrapMode.Repeat;

        public static ImageBigBG GetFrom(GameObject container, string offspringPath)
        {
            var go = GameObjectUtil.FindOffspring(container, offspringPath);
            if(go == null)
            {
                return null;
            }
            return Get(go);
        }

        public static ImageBigBG Get(GameObject go) {
            return go.GetComponent<ImageBigBG>() ?? GameObjectUtil.AddComponentOnce<ImageBigBG>(go);
        }

        private Image m_image;
        public Image image
        {
            get
            {
                return m_image ?? (m_image = GetComponent<Image>());    
            }
        }

        public void SetImage(string url, Action<float,float> onBGLoaded = null)
        {
            // A repeated URL returns here without reloading and without replacing the callback
            // stored by the earlier request.
            if (image == null || string.IsNullOrEmpty(url) || bgUrl == url)
            {
                return;
            }
            bgUrl = url;
            // Only the C# callback is replaced. A Lua handler left by an earlier call stays
            // pending and also runs on the next load.
            this.onBGLoaded = onBGLoaded;
			Singleton<DynImageCache>.Instance.SetImage(image,bgUrl,OnResourceLoaded);
        }

        public void SetImage(string url, LuaFunction onBGLoaded, LuaTable onBGLoadedTarget) {
            if (image == null || string.IsNullOrEmpty(url) || bgUrl == url)
            {
                return;
            }
            bgUrl = url;
            onBGLoadedHandler = onBGLoaded;
            onBGLoadedHandlerTarget = onBGLoadedTarget;
            Singleton<DynImageCache>.Instance.SetImage(image,bgUrl,OnResourceLoaded);
        }

        public void SetWrapMode(TextureWrapMode mode) {
            wrapMode = mode;
            if (image != null && image.sprite != null) {
                image.sprite.texture.wrapMode = wrapMode;
            }
        }

        public void ClearImage() {
            DestroyOldBG();
        }

        void OnResourceLoaded(float width,float height)
        {
            // The wrap mode is applied here as well as in SetWrapMode because the newly loaded
            // sprite may carry a different texture.
            this.image.sprite.texture.wrapMode = wrapMode;

            if(onBGLoaded != null) {
                onBGLoaded(width, height);
                onBGLoaded = null;
            }
            if (onBGLoadedHandler != null)
            {
                if (onBGLoadedHandlerTarget != null)
                {
                    // The target goes first as self, followed by width and height.
                    onBGLoadedHandler.Call(onBGLoadedHandlerTarget,width,height);
                }
                else
                {
                    onBGLoadedHandler.Call(width, height);
                }
                onBGLoadedHandler = null;
                onBGLoadedHandlerTarget = null;
            }
        }

        void DestroyOldBG()
        {
            if (image != null)
            {
                Singleton<DynImageCache>.Instance.ClearImage(image);
            }

            // Clearing the URL lets the equality check in SetImage accept the same address again.
            bgUrl = null;
            onBGLoaded = null;
            onBGLoadedHandler = null;
            onBGLoadedHandlerTarget = null;

        }

        void OnEnable()
        {
        }

        void OnDestroy()
        {
            DestroyOldBG();
        }
    }
}
