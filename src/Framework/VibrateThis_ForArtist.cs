/*
 * Moves this object back and forth along one local axis, between origin + LeftLength and origin +
 * RightLength, where origin is its local position at Start. Each frame a progress value comes from
 * either the curve or LinearV, which repeats or ping-pongs at |speed| units per second. Start sets
 * offset either to a random phase or so that the object begins at origin.
 */
using System;
using UnityEngine;

namespace Framework
{
    /// <summary>
    ///  震动
    /// </summary>
    [AddComponentMenu("PelvoTia Component/VibrateThis_ForArtist")]
    public class VibrateThis_ForArtist : MonoBehaviour
    {
        public enum Direction { x, y, z }
        public enum MyWrapMode
        {
            PingPong,
            Loop,
        }

        public Direction direction;
        public AnimationCurve curve;
        public bool useCurve;
        public MyWrapMode Wrap;
        public bool isOffsetRandom = true;
        /// <summary>
        /// 震动正向速度
        /// </summary>
        public float speed;
        public float offset;
        public float RightLength;
        public float LeftLength;

        Vector3 origin;

        void Start()
        {
            if (isOffsetRandom)
            {
                float wholeTime = RightLength - LeftLength;
                // This picks a random phase within one pass. Lengths -1 and 1 with speed 2 give
                // wholeTime 2 and an offset from 0 to 1 s.
                offset = Mathf.Abs(UnityEngine.Random.value * (wholeTime / speed));
            }
            else if (offset == 0f)    //处理非随机的情况，保证运动方向如设计方向
            {
                // At Time.time 0 this offset puts the object exactly at origin. LeftLength -1,
                // RightLength 1 and speed 2 give offset 0.5, so x is 1, progress is 0.5 and the
                // position is origin.
                if (speed > 0f)
                {
                    offset = -LeftLength / speed;
                }
                else
                {
                    offset = -RightLength / speed;
                }
            }
            origin = transform.localPosition;
        }

        void Update()
        {
            Vector3 v = Vector3.zero;
            switch (direction)
            {
                case Direction.x: v.x = 1; break;
                case Direction.y: v.y = 1; break;
                case Direction.z: v.z = 1; break;
                default: break;//也可以新增 direction 的类型来支持XZ轴之类的，这个可以自己处理
            }

            Vector3 dirLeft = v * LeftLength;
            Vector3 dirRight = v * RightLength;

            // The curve path uses the signed speed directly and ignores Wrap, so the curve's own
            // wrap modes decide what happens outside its keys.
            float normalV = useCurve ? curve.Evaluate((Time.time + offset) * speed) : LinearV(Time.time + offset);
            Vector3 pos = Vector3.LerpUnclamped(origin + dirLeft, origin + dirRight, normalV);

            // check
            if (float.IsNaN(pos.y) || float.IsNaN(pos.x) || float.IsNaN(pos.z)) return;

            transform.localPosition = pos;
        }

        /// <summary>
        /// 进度：0-1
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        float LinearV(float t)
        {
            float Dur = RightLength - LeftLength;
            float x = t * Mathf.Abs(speed);
            // times counts whole passes and x keeps the remainder: Dur 2 and x 5 give times 2 and
            // x 1.
            int times = (int)(x / Dur);
            x -= times * Dur;

            if (Wrap == MyWrapMode.PingPong)
            {
                // With positive speed, odd passes run backward. Negative speed reverses this so
                // even passes run backward, which makes the first pass go from Right to Left.
                if (speed > 0f && (times & 1) == 1)
                {
                    x = Dur - x;
                }
                else if (speed < 0f && (times & 1) == 0)
                {
                    x = Dur - x;
                }
            }
            else
            {
                if (speed < 0)
                {
                    x = Dur - x;
                }
            }

            return x / Dur;
        }
    }
}
