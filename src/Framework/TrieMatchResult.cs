/*
 * Holds match spans as two parallel lists, where the same position gives a span's start and its
 * length. The getters return the live lists, so a later Clear or Add changes what a caller holds;
 * TrieTree reuses one instance across Match calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class TrieMatchResult
    {
        private List<int> _startIndices = new List<int>();
        private List<int> _lengths = new List<int>();

        public bool IsMatch()
        {
            return _startIndices.Count > 0;
        }

        public void Add(int startIndex, int length)
        {
            _startIndices.Add(startIndex);
            _lengths.Add(length);
        }

        /// <summary>
        /// 获取匹配到的起始地址数组
        /// </summary>
        public List<int> GetMatchedStartIndices()
        {
            return _startIndices;
        }

        /// <summary>
        /// 获取匹配到的长度数组
        /// </summary>
        public List<int> GetMatchedLengths()
        {
            return _lengths;
        }

        public void Clear()
        {
            _startIndices.Clear();
            _lengths.Clear();
        }
    }
}
