using System.Collections.Generic;

namespace Framework
{
    public class RandomUtil
    {
        /// <summary>
        /// One generator for every call: a new one seeded from the clock gives the same values to
        /// calls made within one tick of the clock.
        /// </summary>
        private static System.Random ran = new System.Random();

        /// <summary>
        /// 是否通过千分比概率
        /// </summary>
        /// <param name="percent"></param>
        /// <returns></returns>
        public static bool IsHitPercent(float percent)
        {
            return IsHitPercent((int)(percent * 1000));
        }

        /// <summary>
        /// 是否通过千分比概率
        /// </summary>
        public static bool IsHitPercent(int percent)
        {
            if (percent >= 1000)
            {
                return true;
            }
            if (percent <= 0)
            {
                return false;
            }
            return UnityEngine.Random.Range(0, 1000) < percent;
        }

        /// <summary>
        /// 生成随机数
        /// </summary>
        /// <param name="iMax">随机数最大值</param>
        /// <param name="iNum">要生成的随机数个数</param>
        /// <returns></returns>
        public static List<int> GenerateRandom(int iMax, int iNum)
        {
            List<int> iValues = new List<int>();
            for (int i = 0; i < iNum; i++)
            {
                int iValue = ran.Next(iMax);
                iValues.Add(iValue);
            }
            return iValues;
        }

        /// <summary>
        /// 生成随机数
        /// </summary>
        /// <param name="max">随机数最大值</param>
        /// <returns></returns>
        public static int GenerateRandom(int max)
        {
            int iValue = ran.Next(max);
            return iValue;
        }
    }
}
