/*
 * Plays a sprite-sheet animation by moving and scaling the UV window of the main texture on this
 * object's renderer across a grid of column by row tiles. Start sets up the sizes and either hides
 * the object until delayTime has passed or shows the first tile at once. Update then advances one
 * tile every 1/fps seconds. After playTimes full passes, unless isLoop is set, the object
 * deactivates itself.
 */
using UnityEngine;

namespace Framework{
    [AddComponentMenu("PelvoTia Component/FrameAnimator_ForArtist")]
    public class FrameAnimator_ForArtist : MonoBehaviour
    {
        //图集图片像素宽高
        public float tileWidth = 100;
        public float tileHeight = 100;
        //图集图片总列数
        public int column = 1;
        //图集图片总行数
        public int row = 1;
        //播放速度
        public float fps = 60;

        //播放次数
        public int playTimes = 1;
        public bool isLoop = false;

        //延迟时间
        public float delayTime=0f;

        private int totalTile;
        private int currentTileIndex = 0;
        private float frameTime;
        private float passTime;
        private bool isPlay=true;

        private int currentPlayTimes;

        private Vector2 uvSize;
        
        private Renderer render;

        void Start () {
            frameTime = 1f / fps;
            totalTile = row * column;
            uvSize.x = 1f / column;
            uvSize.y = 1f / row;

            render = GetComponent<Renderer>();
            if (render == null)
            {
                // Without a Renderer there is nothing to draw, so the object is hidden and Start
                // ends.
                gameObject.SetActive(false);
                return;
            }
            else
            {
                if (delayTime > 0)
                {
                    gameObject.SetActive(false);
                    Invoke("DelayFunc", delayTime);
                }
                else
                {
                    gameObject.SetActive(true);
                    UpdateAnimator();
                }
            }
        }
        void Update()
        {
            if (isPlay)
            {
                passTime += Time.deltaTime;
                if (passTime >= frameTime)
                {
                    // Subtracting instead of zeroing keeps the leftover time, but at most one tile
                    // advances per frame.
                    passTime -= frameTime;
                    UpdateAnimator();
                }
            }
        }

        void UpdateAnimator()
        {
            if (isPlay)
            {
                // This is checked before drawing, so the object hides on the call after the last
                // tile of the final pass.
                if (!isLoop && currentPlayTimes >= playTimes)
                {
                    isPlay = false;
                    gameObject.SetActive(false);
                    return;
                }

                int indexX = currentTileIndex % column;
                int indexY = currentTileIndex / column;
                // Tiles run left to right, then top to bottom, and V is flipped because the UV
                // origin is bottom-left. For example, column 4, row 2 and index 5 give indexX 1,
                // indexY 1 and offset (0.25, 0), the second tile of the bottom row.
                Vector2 offset = new Vector2(indexX * uvSize.x, 1 - (indexY + 1) * uvSize.y);
                // Renderer.material gives this renderer its own material instance, so the shared
                // material asset is not changed.
                render.material.SetTextureOffset("_MainTex", offset);
                render.material.SetTextureScale("_MainTex", uvSize);

                currentTileIndex++;
                if (currentTileIndex >= totalTile)
                {
                    currentTileIndex = 0;
                    currentPlayTimes++;
                }
            }
        }

        void DelayFunc()
        {
            gameObject.SetActive(true);
            UpdateAnimator();
        }
    } 
}
