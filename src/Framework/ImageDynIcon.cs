/*
 * Shows an image loaded by URL through the shared DynImageCache on the sibling Image, and passes
 * the loaded width and height to a pending C# callback or Lua function. Both SetImage overloads
 * ignore calls when the Image is missing, the URL is empty, or the URL matches the current one.
 * Otherwise they hand the Image to the cache with OnResourceLoaded as the completion callback.
 * When loading finishes, each stored callback runs once and is then cleared, and nothing on the
 * texture is changed. ClearImage and OnDestroy both route through DestroyOldBG to release the
 * Image from the cache and forget the URL and callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LuaInterface;

namespace Framework
{
    /// <summary>
    /// 只加载,不充许拉伸图片,仅供预先知晓图片长宽的前提下显示图片
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class ImageDynIcon : MonoBehaviour
    {
        public string bgUrl;

        private Action<float, float> onBGLoaded;

        private LuaFunction onBGLoadedHandler;
        private LuaTable onBGLoadedHandlerTarget;

        public static ImageDynIcon GetFrom(GameObject container, string offspringPath)
        {
            var go = GameObjectUtil.FindOffspring(container, offspringPath);
            if (go == null)
            {
                return null;
            }
            return Get(go);
        }

        public static ImageDynIcon Get(GameObject go)
        {
            return go.GetComponent<ImageDynIcon>() ?? GameObjectUtil.AddComponentOnce<ImageDynIcon>(go);
        }

        private Image m_image;
        public Image image
        {
            get
            {
                return m_image ?? (m_image = GetComponent<Image>());
            }
        }

        /// <summary>
        /// 适配老接口，仅供C#层调用
        /// </summary>
        /// <param name="url">URL.</param>
        /// <param name="onBGLoaded">On BG loaded.</param>
        public void SetImage(string url, Action<float, float> onBGLoaded = null)
        {
            // A repeated URL returns here, so the callback given for it is dropped and the one
            // from the earlier request remains.
            if (image == null || string.IsNullOrEmpty(url) || bgUrl == url)
            {
                return;
            }

            bgUrl = url;
            // Only the C# callback is replaced, so a Lua handler stored by an earlier call still
            // runs when this load completes.
            this.onBGLoaded = onBGLoaded;

            Singleton<DynImageCache>.Instance.SetImage(image, bgUrl, OnResourceLoaded);
        }

        /// <summary>
        /// 适配老的Lua接口，仅Lua层调用
        /// </summary>
        /// <param name="url">URL.</param>
        /// <param name="onBGLoaded">On BG loaded.</param>
        /// <param name="onBGLoadedTarget">On BG loaded target.</param>
        public void SetImage(string url, LuaFunction onBGLoaded, LuaTable onBGLoadedTarget)
        {
            if (image == null || string.IsNullOrEmpty(url) || bgUrl == url)
            {
                return;
            }

            bgUrl = url;
            onBGLoadedHandler = onBGLoaded;
            onBGLoadedHandlerTarget = onBGLoadedTarget;

            // The Lua overload shares the same completion path, so either kind of callback, or
            // both, can be waiting on one load.
            Singleton<DynImageCache>.Instance.SetImage(image, bgUrl, OnResourceLoaded);
        }

        public void ClearImage()
        {
            DestroyOldBG();
        }

        /// <summary>
        /// DynImageCache calls this with the loaded size. Each callback is set to null after it
        /// runs, so one load notifies it exactly once.
        /// </summary>
        void OnResourceLoaded(float width, float height)
        {
            if (onBGLoaded != null)
            {
                onBGLoaded(width, height);
                onBGLoaded = null;
            }
            if (onBGLoadedHandler != null)
            {
                if (onBGLoadedHandlerTarget != null)
                {
                    // The target table is passed first, as self, followed by width and height.
                    onBGLoadedHandler.Call(onBGLoadedHandlerTarget, width, height);
                }
                else
                {
                    onBGLoadedHandler.Call(width, height);
                }
                onBGLoadedHandler = null;
                onBGLoadedHandlerTarget = null;
            }
        }

        /// <summary>
        /// Clears the Image's entry in the cache and forgets the URL so SetImage will accept it
        /// again. Both callbacks are dropped, so a load that completes afterwards calls nothing.
        /// </summary>
        void DestroyOldBG()
        {
            if (image != null)
            {
                Singleton<DynImageCache>.Instance.ClearImage(image);
            }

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
