/*
 * Finds listed keywords in text, with keywords stored in one trie per first character. Match scans
 * the text, normalizing each character with CharConverter, and calls MatchRoot at each position
 * that starts a trie. MatchRoot follows the trie while allowing a few unrelated characters between
 * keyword letters. The span up to the last keyword end reached is recorded, and scanning resumes
 * after it. Stored keywords are compared against normalized text, so they match only when stored
 * in that normalized form. The single result object is cleared at the start of each Match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// 敏感词支持匹配,全角,小写,半角半角特殊符号
    /// 字典树
    /// </summary>
    public class TrieTree
    {
        /// <summary>
        /// FindNextValidStep looks up to this many positions ahead, so the default of 3 allows at
        /// most two characters between keyword letters. fullMode lifts the limit to the rest of the
        /// text.
        /// </summary>
        public int MaxSkipNum = 3;
        /// <summary>
        /// 全匹配模式
        /// 如敏感词是"枪 炮",如果完全匹配,那么" 67枪567口5656炮时不会匹配'枪 炮'
        /// 否则MaxSkipNum=3时,只要'枪 '相连匹配到'炮'就可以认为匹配
        /// </summary>
        public bool fullMode = false;
        private Dictionary<char, TrieNode> _roots;
        private TrieMatchResult _result;

        public TrieTree()
        {
            _roots = new Dictionary<char, TrieNode>();
            _result = new TrieMatchResult();
        }

        public void AddKeyword(ref string keyword)
        {
            if (string.IsNullOrEmpty(keyword))
            {
                return;
            }

            char value = keyword[0];
            TrieNode root = GetRoot(value);
            if (root == null)
            {
                root = new TrieNode();
                _roots.Add(value, root);
            }
            root.AddKeyword(ref keyword, 0);
        }

        private TrieNode GetRoot(char key)
        {
            TrieNode temp;
            _roots.TryGetValue(key, out temp);
            return temp;
        }
        /// <summary>
        /// 匹代表返回匹配到的字段的起始地址和长度
        /// 如敏感词被替换成大写(字典已转成小写,会导致得不到正确的返回结果)
        /// 如敏感词前面有空格(敏感词句前后空格会被去掉)
        /// 带有标点符号的(','目前是支持的)
        /// </summary>
        public TrieMatchResult Match(ref string text)
        {
            _result.Clear();
            if (string.IsNullOrEmpty(text))
            {
                return _result;
            }

            int length = text.Length;
            int skip;
            for (int i = 0; i < length;)
            {
                char value = CharConverter.Convert(text[i]);
                TrieNode root = GetRoot(value);
                skip = 0;
                if (root != null)
                {
                    skip = MatchRoot(ref text, i, root);
                }
                // Moves past a recorded span, or by one character otherwise.
                i += skip > 0 ? skip : 1;
            }
            return _result;
        }
        //返回
        //int:需要SKIP的值
        //index:原indx
        //node:下一个节点
        private int FindNextValidStep(ref string text, int index, ref TrieNode node)
        {
            int len = text.Length;
            char val;
            TrieNode temp = null;
            int result = -1;

            // With fullMode the search runs to the end of the text; otherwise offsets 1 to
            // MaxSkipNum are tried.
            int skipMaxStep = fullMode ? (len - index) : MaxSkipNum + 1;
            for (int i = 1; i < skipMaxStep; ++i)
            {
                if ((index + i) < len)
                {
                    //将搜索的文字全小写化
                    val = CharConverter.Convert(text[index + i]);
                    // Takes the nearest character that is any child of the node and moves node to
                    // it through ref. A result of -1 means no child was found in range.
                    temp = node.GetChild(val);
                    if (temp != null)
                    {
                        node = temp;
                        result = i;
                        break;
                    }
                }
            }
            return result;
        }

        private int MatchRoot(ref string text, int startIndex, TrieNode root)
        {
            int length = text.Length;
            TrieNode node = root;
            List<int> resultRedundancy = new List<int>();
            int step;
            int index = startIndex;
            for (; index < length; ++index)
            {
                char value = CharConverter.Convert(text[index]);//搜索的文字全小写化
                if (node.value != value)
                {
                    //王八蛋 ,注意,王八不会被认为是敏感词
                    break;
                }

                if (node.isLeaf)
                {
                    // Every keyword end is noted, and matching continues in case a longer keyword
                    // extends this one.
                    resultRedundancy.Add(index);
                    if (node.ChildrenCount > 0)
                    {
                        step = FindNextValidStep(ref text, index, ref node);
                        if (step < 0)
                        {
                            break;
                        }
                        // Subtracting one offsets the loop's own increment, so the index lands on
                        // the character found.
                        index += (step - 1);
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    step = FindNextValidStep(ref text, index, ref node);
                    if (step < 0)
                    {
                        break;
                    }
                    index += (step - 1);
                }
            }

            int skip = 0;
            if (resultRedundancy.Count > 0)
            {
                // The last noted end gives the longest keyword reached. With "ab" and "abc", the
                // text "abxc" records ends 1 and 3, giving a span at 0 with length 4.
                int lastEndIndex = resultRedundancy[resultRedundancy.Count - 1];
                skip = lastEndIndex - startIndex + 1;
                _result.Add(startIndex, skip);
            }

            return skip;
        }
    }
}
