/*
 * Plays a frame animation on the sibling Image by stepping through a range of spriteList at fps
 * frames per second. Start begins playback when autoPlay is set, and Play chooses a range and
 * restarts. Load clamps the range and caches the Image, and Update advances frames based on
 * elapsed time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Framework
{
    public class UISpriteAnimation : MonoBehaviour
    {
        public int fps = 5;

        public bool autoPlay = true;

        public bool isLoop = true;

        public List<Sprite> spriteList = new List<Sprite>();

        Image _image;

        int startIndex;
        int endIndex = -1;

        bool _isPlaying = false;
        int _curIndex = 0;
        float _delta = 0;

        public static UISpriteAnimation Get(GameObject go)
        {
            return go.GetComponent<UISpriteAnimation>() ?? GameObjectUtil.AddComponentOnce<UISpriteAnimation>(go);
        }

        void Start()
        {
            if (autoPlay)
            {
                Load();
            }
        }

        public void Play(int start = 0, int end = -1)
        {
            startIndex = start;
            endIndex = end;

            Load();
        }

        void Load()
        {
            // A negative end, or one past the list, selects the last sprite, and a start beyond
            // the end is pulled down to it. Example with 4 sprites and Play(5, 9): the end becomes
            // 3 and the start becomes 3, so only the last sprite is shown.
            if (endIndex < 0)
            {
                endIndex = spriteList.Count - 1;
            }
            else if (endIndex > spriteList.Count - 1)
            {
                endIndex = spriteList.Count - 1;
            }


            if (startIndex > endIndex)
            {
                startIndex = endIndex;
            }
            _curIndex = startIndex;

            _image = GetComponent<Image>();
            _isPlaying = true;
        }

        void Update()
        {
            if (_isPlaying && fps > 0)
            {
                _delta += Time.deltaTime;
                float f = 1f / fps;
                if (f < _delta)
                {
                    // Keeps the leftover time so frame timing does not drift. At fps 5 each frame
                    // lasts 0.2 s, so 0.25 s of accumulated time shows one frame and carries 0.05
                    // s forward.
                    _delta = f > 0f ? _delta - f : 0f;
                    _image.sprite = spriteList[_curIndex];
                    if (++_curIndex > endIndex)
                    {
                        _curIndex = startIndex;
                        // When not looping, playback stops here. The last frame of the range stays
                        // on screen while the index is already back at the start.
                        _isPlaying = isLoop;
                    }
                }
            }
        }
    }
}
