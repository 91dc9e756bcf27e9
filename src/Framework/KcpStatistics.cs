/*
 * Records KCP sequence numbers as packets are sent and received, along with the RTT and RTO
 * reported on receipt, and computes summary figures from them. There are four dictionaries keyed
 * by sequence number, one per stat type, and each has its own lock object, so updates and reads of
 * the same type never overlap. The up and down dictionaries count how many times each sequence
 * number was seen. The RTT and RTO dictionaries keep only the latest value for each sequence
 * number. GetValue and GetSerial read the figures, each calculation running under the lock of its
 * stat type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Framework
{
    /// <summary>
    /// Kcp统计
    /// 功能：收集Kcp信令以方便统计网络状况
    /// 
    /// 1. 所有信令
    /// 2. 上行最大序号
    /// 3. 上行总个数
    /// 3. 下行总个数
    /// 4. 下行去重个数
    /// 5. RTT平均值，中位数，平均绝对差，方差
    /// 6. RTO平均值，中位数，平均绝对差，方差
    /// </summary>
    public class KcpStatistics
    {

        public const int StatTypeUp = 0;        // 上行数据
        public const int StatTypeDown = 1;      // 下行数据
        public const int StatTypeRtt = 2;       // Rtt值
        public const int StatTypeRto = 3;       // Rto值

        public const int MathTypeAverage = 0;       // 平均数
        public const int MathTypeTotal = 1;         // 总数
        public const int MathTypeMax = 2;           // 最大值
        public const int MathTypeDeviation = 3;     // 平均绝对差
        public const int MathTypeVariance = 4;      // 方差

        /// <summary>
        /// Outer key is a stat type from 0 to 3. The inner dictionary maps sequence number to
        /// either a seen-count or the latest RTT/RTO.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> dicts;
        /// <summary>
        /// Uses one lock per stat type, so recording RTT does not wait on a reader of the up
        /// counts.
        /// </summary>
        private Dictionary<int, System.Object> locks;

        public KcpStatistics()
        {
            dicts = new Dictionary<int, Dictionary<int, int>>();
            locks = new Dictionary<int, System.Object>();
            // The loop depends on the four stat type constants being consecutive, 0 through 3.
            for (int type = StatTypeUp; type <= StatTypeRto; ++type)
            {
                var dict = new Dictionary<int, int>();
                dicts[type] = dict;
                var lockObj = new System.Object();
                locks[type] = lockObj;
            }
        }

        public void Upload(int sn)
        {
            KcpLogger.Log("KcpStatistcs", string.Format("Upload sn:{0:D}", sn), KcpLogger.Level.Statistics);
            UpdateUpDict(sn);
        }

        public void Download(int sn, int rtt, int rto)
        {
            KcpLogger.Log("KcpStatistcs", string.Format("Download sn:{0:D} rtt:{1:D} rto:{2:D}", sn, rtt, rto), KcpLogger.Level.Statistics);
            UpdateDownDict(sn);
            UpdateRtt(sn, rtt);
            UpdateRto(sn, rto);
        }

        /// <summary>
        /// An unmatched mathType returns 0. A statType outside 0–3 throws KeyNotFoundException from
        /// the lock lookup. For up and down, Total sums the seen-counts, so repeated sequence
        /// numbers add to it.
        /// </summary>
        public double GetValue(int statType, int mathType)
        {
            double value = 0;
            switch (mathType)
            {
                case MathTypeAverage:
                    value = GetAverage(statType);
                    break;
                case MathTypeTotal:
                    value = GetTotal(statType);
                    break;
                case MathTypeMax:
                    value = GetMax(statType);
                    break;
                case MathTypeDeviation:
                    value = GetDeviation(statType);
                    break;
                case MathTypeVariance:
                    value = GetVariance(statType);
                    break;
            }
            return value;
        }

        public string GetSerial()
        {
            // Joins eleven figures with underscores. The N fields use the current culture's number
            // format. The third figure is the highest number of times any single sequence number
            // was uploaded, because GetMax reads the dictionary values.
            var result = string.Format("{0:D}_{1:D}_{2:D}_{3:N}_{4:D}_{5:N}_{6:N}_{7:N}_{8:D}_{9:N}_{10:N}",
                GetTotal(StatTypeUp),
                GetTotal(StatTypeDown),
                GetMax(StatTypeUp),
                GetAverage(StatTypeRtt),
                GetMiddle(StatTypeRtt),
                GetDeviation(StatTypeRtt),
                GetVariance(StatTypeRtt),
                GetAverage(StatTypeRto),
                GetMiddle(StatTypeRto),
                GetDeviation(StatTypeRto),
                GetVariance(StatTypeRto)
                );
            return result;
        }


        private void UpdateUpDict(int sn)
        {
            lock (locks[StatTypeUp])
            {
                var dict = dicts[StatTypeUp];
                var cnt = 1;
                // Sending sn 5 once stores 1; sending it again stores 2.
                if (dict.Keys.Contains(sn))
                {
                    cnt = dict[sn] + 1;
                }
                dict[sn] = cnt;
            }
        }

        private void UpdateDownDict(int sn)
        {
            lock (locks[StatTypeDown])
            {
                var dict = dicts[StatTypeDown];
                var cnt = 1;
                if (dict.Keys.Contains(sn))
                {
                    cnt = dict[sn] + 1;
                }
                dict[sn] = cnt;
            }
        }

        private void UpdateRtt(int sn, int rtt)
        {
            lock (locks[StatTypeRtt])
            {
                var dict = dicts[StatTypeRtt];
                // Overwrites any earlier value, so the last RTT reported for an sn wins.
                dict[sn] = rtt;
            }
        }

        private void UpdateRto(int sn, int rto)
        {
            lock (locks[StatTypeRto])
            {
                var dict = dicts[StatTypeRto];
                dict[sn] = rto;
            }
        }

        /// <summary>
        /// Each statistic has two overloads. The type overload takes the lock; the dictionary
        /// overload does the arithmetic and is also called by the other calculations while the lock
        /// is already held.
        /// </summary>
        private int GetTotal(int type)
        {
            var value = 0;
            lock (locks[type])
            {
                value = GetTotal(dicts[type]);
            }
            return value;
        }

        private int GetTotal(Dictionary<int, int> dictionary)
        {
            if (dictionary.Count == 0)
            {
                return 0;
            }
            var total = 0;
            foreach (var value in dictionary.Values)
            {
                // The sum is an int, and in the default unchecked context a very large total wraps
                // around.
                total += value;
            }
            return total;
        }

        private float GetAverage(int type)
        {
            var value = 0f;
            lock (locks[type])
            {
                value = GetAverage(dicts[type]);
            }
            return value;
        }

        private float GetAverage(Dictionary<int, int> dictionary)
        {
            if (dictionary.Count == 0)
            {
                return 0f;
            }
            var total = 0f;
            foreach (var value in dictionary.Values)
            {
                total += value;
            }
            // For the values 10, 20 and 40 the result is 70/3 ≈ 23.33.
            total /= dictionary.Values.Count();
            return total;
        }

        private int GetMiddle(int type)
        {
            var value = 0;
            lock (locks[type])
            {
                value = GetMiddle(dicts[type]);
            }
            return value;
        }

        private int GetMiddle(Dictionary<int, int> dictionary)
        {
            var result = 0;
            if (dictionary.Count == 0)
            {
                return 0;
            }
            List<int> tmp = new List<int>();
            foreach (var value in dictionary.Values)
            {
                tmp.Add(value);
            }
            tmp.Sort();
            // With an even count this takes the upper of the two middle values: for 10, 20, 30 and
            // 40 it is index 2, which is 30. With three values it is index 1.
            result = tmp[tmp.Count() / 2];
            return result;
        }

        private double GetDeviation(int type)
        {
            var value = 0.0;
            lock (locks[type])
            {
                value = GetDeviation(dicts[type]);
            }
            return value;
        }

        private double GetDeviation(Dictionary<int, int> dictionary)
        {
            if (dictionary.Count == 0)
            {
                return 0.0;
            }
            double result = 0;
            var average = GetAverage(dictionary);
            double total = 0;
            foreach (var value in dictionary.Values)
            {
                // This is the mean absolute deviation. For 10, 20 and 40 with mean 23.33: (13.33 +
                // 3.33 + 16.67) / 3 ≈ 11.11.
                total += Math.Abs(value - average);
            }
            result = total / dictionary.Count;
            return result;
        }

        private double GetVariance(int type)
        {
            var value = 0.0;
            lock (locks[type])
            {
                value = GetVariance(dicts[type]);
            }
            return value;
        }

        private double GetVariance(Dictionary<int, int> dictionary)
        {
            if (dictionary.Count == 0)
            {
                return 0.0;
            }
            double result = 0;
            var average = GetAverage(dictionary);
            double total = 0;
            foreach (var value in dictionary.Values)
            {
                // This is the population variance, which divides by n. For 10, 20 and 40: (177.78
                // + 11.11 + 277.78) / 3 ≈ 155.56.
                var tmp = (value - average) * (value - average);
                total += tmp;
            }
            result = total / dictionary.Count;
            return result;
        }

        private int GetMax(int type)
        {
            var value = 0;
            lock (locks[type])
            {
                value = GetMax(dicts[type]);
            }
            return value;
        }

        private int GetMax(Dictionary<int, int> dictionary)
        {
            // The maximum starts at 0, so an empty dictionary or one with only negative values
            // returns 0.
            var max = 0;
            foreach (var value in dictionary.Values)
            {
                if (value > max)
                {
                    max = value;
                }
            }
            return max;
        }


        private int GetDistinct(int type, int min, int max)
        {
            var value = 0;
            lock (locks[type])
            {
                value = GetDistinct(dicts[type], min, max);
            }
            return value;
        }
        /// <summary>
        /// Counts values, not keys, that fall in the range [min, max]. A max of 0 means there is no
        /// upper bound.
        /// </summary>
        private int GetDistinct(Dictionary<int, int> dictionary, int min, int max)
        {
            var value = 0;
            foreach (var vSn in dictionary.Values)
            {
                if (vSn >= min)
                {
                    if (max == 0)
                    {
                        value++;
                    }
                    else if (vSn <= max)
                    {
                        value++;
                    }
                }
            }
            return value;
        }

    }
}
