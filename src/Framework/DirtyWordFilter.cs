/*
 * Masks listed words in text using a TrieTree. Keyword lists are added line by line,
 * CheckWithoutFilter only reports whether anything matches, and Filter copies the text with each
 * matched span overwritten by ReplacementChar. The traditional-to-simplified loaders forward to
 * CharConverter's static table, which affects every filter.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace Framework
{
    public class DirtyWordFilter
    {
        //分隔符
        public char SplitStr = '\n';
        //替换字符
        public char ReplacementChar = '*';

        private TrieTree _trie = new TrieTree();

        static public void AddT2SChinese(string content)
        {
            CharConverter.AddT2SChinese(ref content);
        }

        static public void AddT2SChineseTextAsset(TextAsset ta)
        {
            AddT2SChinese(ta.text);
        }

        public void AddContent(string content)
        {
            using (StringReader reader = new StringReader(content))
            {
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    // Empty lines are ignored by TrieTree.AddKeyword.
                    _trie.AddKeyword(ref line);
                }
            }
        }

        public void AddContentTextAsset(TextAsset ta)
        {
            AddContent(ta.text);
        }

        public void AddKey(string word)
        {
            _trie.AddKeyword(ref word);
        }

        private void ReplaceString(StringBuilder str, int from, int length)
        {
            for (int i = 0; i < length; ++i)
            {
                //将敏感词替换为*
                str[from + i] = this.ReplacementChar;
            }
        }

        public bool CheckWithoutFilter(ref string word)
        {
            // StringUtil first strips characters outside the Basic Multilingual Plane, and the
            // stripped text is written back to the caller through ref.
            word = StringUtil.removeNonBmpUnicode(word);
            bool result = false;
            TrieMatchResult match = _trie.Match(ref word);
            if (match.IsMatch())
            {
                result = true;
            }
            return result;
        }

        public void Filter(string word, out bool isMatched, out string resultStr)
        {
            // resultStr stays null when nothing matches.
            resultStr = null;
            isMatched = false;
            // The tree reuses one result object, so its lists are read here before any other Match
            // call on the same tree.
            TrieMatchResult match = _trie.Match(ref word);
            if (match.IsMatch())
            {
                StringBuilder builder = new StringBuilder(word);
                List<int> indices = match.GetMatchedStartIndices();
                List<int> lengths = match.GetMatchedLengths();
                int count = indices.Count;
                for (int i = 0; i < count; i++)
                {
                    // A span also covers the skipped characters between keyword letters. The
                    // keyword "ab" in "xa-b" matches at 1 with length 3, giving "x***".
                    ReplaceString(builder, indices[i], lengths[i]);
                }
                resultStr = builder.ToString();
                isMatched = true;
            }
        }
    }
}
