/*
 * Pools PhotoProducers by size under a single shared instance. Fetch hands out the last pooled
 * producer of that size, or builds a new one from the current settings. Return pools a producer
 * again only while the pool for its size is under the capacity given to SetCapacity, and otherwise
 * disposes it. Settings changes apply only to producers built afterwards, and a size with no
 * capacity set is never pooled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class PhotoProducerCache : Singleton<PhotoProducerCache>
    {
        public void SetAALevel(int aaLevel)
        {
            _antiAliasing = aaLevel;
        }

        public void SetCullingLayer(int mask)
        {
            _photoCullingLayer = mask;
            // Turns a layer index into its single mask bit: layer 8 gives 256.
            _photoCullingMask = 1 << _photoCullingLayer;
        }

        public int GetCullingLayer()
        {
            return _photoCullingLayer;
        }

        public void SetRenderTextureDepth(int depth)
        {
            _rtDepth = depth;
        }

        public void SetRenderTextureFormat(RenderTextureFormat format)
        {
            _rtFormat = format;
        }

        public void SetCapacity(int width, int height, int capacity)
        {
            // Width goes to the upper 16 bits and height to the lower, so 256 by 128 gives
            // 16777344. Keys stay distinct while height is below 65536.
            int key = (width << 16) + height;
            _capacityDict[key] = capacity;
        }

        public void SetPhotoMaterial(Material mat)
        {
            _photoMat = mat;
        }

        public Material GetPhotoMaterial()
        {
            return _photoMat;
        }

        public PhotoProducer Fetch(int width, int height)
        {
            // Non-positive sizes give null, which callers must handle.
            if (width <= 0 || height <= 0)
            {
                return null;
            }
            int key = (width << 16) + height;
            PhotoProducer produce = null;
            if (_cache.ContainsKey(key) == true)
            {
                List<PhotoProducer> producers = _cache[key];
                if (producers.Count > 0)
                {
                    // Taken from the end of the list, so the most recently returned producer is
                    // reused first. Its root container stays inactive until the caller switches it
                    // on.
                    produce = producers[producers.Count - 1];
                    produce.targetContainer.SetActive(true);
                    producers.RemoveAt(producers.Count - 1);
                }
                else
                {
                    produce = new PhotoProducer(width, height, _photoCullingMask, _rtDepth, _rtFormat, _antiAliasing);
                }
            }
            else
            {
                produce = new PhotoProducer(width, height, _photoCullingMask, _rtDepth, _rtFormat, _antiAliasing);
            }

            return produce;
        }

        public void Return(PhotoProducer producer)
        {
            if (producer == null) return;
            RenderTexture rt = producer.renderTexture;
            // The key is rebuilt from the texture's own size, which equals the width and height
            // the producer was fetched with.
            int key = (rt.width << 16) + rt.height;
            int capacity;
            // A size never passed to SetCapacity leaves capacity at 0, so the producer is
            // disposed.
            _capacityDict.TryGetValue(key, out capacity);

            if (capacity > 0)
            {
                List<PhotoProducer> cachedObjs;
                _cache.TryGetValue(key, out cachedObjs);
                if (cachedObjs == null)
                {
                    cachedObjs = new List<PhotoProducer>();
                    _cache[key] = cachedObjs;
                }
                if (cachedObjs.Count < capacity)
                {
                    // A destroyed container converts to false, so deactivation is skipped for it.
                    if (producer.producerContainer)
                    {
                        producer.producerContainer.SetActive(false);
                    }

                    cachedObjs.Add(producer);
                }
                else
                {
                    producer.Dispose();
                }
            }
            else
            {
                producer.Dispose();
            }
        }

        private Dictionary<int, List<PhotoProducer>> _cache = new Dictionary<int, List<PhotoProducer>>();
        private Dictionary<int, int> _capacityDict = new Dictionary<int, int>();

        private int _rtDepth = 32;
        private int _antiAliasing = 2;
        private int _photoCullingLayer;
        private int _photoCullingMask;
        private RenderTextureFormat _rtFormat;
        private Material _photoMat;
    }
}
