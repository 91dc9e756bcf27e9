/*
 * One node of a keyword trie. It records its character, its position in the keyword, whether a
 * keyword ends here, and its children keyed by next character. AddKeyword lays down the rest of a
 * keyword recursively from a given index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class TrieNode
    {
        public bool isLeaf { get; private set; }
        public int depth { get; private set; }
        public char value { get; private set; }

        public int ChildrenCount { get { return _children.Count; } }
        private Dictionary<char, TrieNode> _children;

        public TrieNode()
        {
            isLeaf = false;
            depth = 0;
            value = ' ';
            _children = new Dictionary<char, TrieNode>();
        }

        public TrieNode GetChild(char key)
        {
            // Lookups use lower-case keys, while GetOrCreateChild stores keys as given, so keyword
            // characters after the first must already be lower-case to be found.
            if(char.IsUpper(key)) key = char.ToLower(key);
            TrieNode node;
            _children.TryGetValue(key, out node);
            return node;
        }

        public TrieNode GetOrCreateChild(char key)
        {
            TrieNode node;
            _children.TryGetValue(key, out node);

            if (node == null)
            {
                node = new TrieNode();
                _children.Add(key, node);
            }

            return node;
        }

        public void AddKeyword(ref string keyword, int startIndex)
        {
            value = keyword[startIndex];
            depth = startIndex;
            // The leaf flag is only ever set, never cleared, so adding "ab" and "abc" leaves the b
            // node both a leaf and a parent.
            if (startIndex == (keyword.Length - 1))
            {
                isLeaf = true;
            }
            else
            {
                TrieNode child = GetOrCreateChild(keyword[startIndex + 1]);
                child.AddKeyword(ref keyword, startIndex + 1);
            }
        }
    }
}
