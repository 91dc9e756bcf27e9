/*
 * Scrolls the main texture offset of this object's renderer over time at a speed per axis.
 * Optional random start offsets and random speeds keep copies out of step.
 */
using UnityEngine;

namespace Framework
{
    /// <summary> 滚动材质 ，主材质offset 根据时间*速度num来滚动</summary>
    [AddComponentMenu("PelvoTia Component/ScrollMaterialUV_ForArtist")]
    public class ScrollMaterialUV_ForArtist : MonoBehaviour
    {

        public float scrollSpeed_X;
        public float scrollSpeed_Y = 0.5f;
        public float Random_X = 0;
        public float Random_Y = 0;
        private float originX = 0, originY = 0;
        private Renderer _renderer;
        public bool isOffsetXRandom;
        public bool isOffsetYRandom;

        void Start()
        {
            _renderer = GetComponent<Renderer>();
            if (_renderer == null)
            {
                // The component turns itself off when there is no Renderer, so Update never runs
                // without one.
                this.enabled = false;
                return;
            }
            if (isOffsetXRandom)
            {
                originX = UnityEngine.Random.value;
            }
            if (isOffsetYRandom)
            {
                originY = UnityEngine.Random.value;
            }
            if (Random_X != 0)
                scrollSpeed_X = UnityEngine.Random.Range(scrollSpeed_X - Random_X / 2, scrollSpeed_X + Random_X / 2);
            if (Random_Y != 0)
                scrollSpeed_Y = UnityEngine.Random.Range(scrollSpeed_Y - Random_Y / 2, scrollSpeed_Y + Random_Y / 2);
        }

        void Update()
        {
            float offsetX = Time.time * scrollSpeed_X;
            float offsetY = Time.time * scrollSpeed_Y;

            // % 1 keeps each offset within (-1, 1), and the result is negative for negative
            // speeds. Time 3.3 at speed 0.5 gives 0.65.
            _renderer.material.mainTextureOffset = new Vector2((originX + offsetX) % 1f, (originY + offsetY) % 1f);
        }
    } 
}
