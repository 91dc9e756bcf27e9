/*
 * Normalizes single characters before keyword matching. Full-width forms become half-width, then
 * Chinese characters go through a traditional-to-simplified table and other characters are
 * lower-cased. The table is static, shared by all callers, and filled through AddT2SChinese.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public static class CharConverter
    {
        static private Dictionary<char, char> _traditionalToSimplifiedMap = new Dictionary<char, char>();

        /// <summary>
        /// Each line must read like X=Y, with a character on both sides. Only the first character
        /// of each side is used, and the first mapping for a character wins over later ones.
        /// </summary>
        public static void AddT2SChinese(ref string content)
        {
            using (System.IO.StringReader reader = new System.IO.StringReader(content))
            {
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] chars = line.Split('=');
                    if (_traditionalToSimplifiedMap.ContainsKey(chars[0][0]) == false)
                    {
                        _traditionalToSimplifiedMap.Add(chars[0][0], chars[1][0]);
                    }
                }
            }
        }

        private static char ToBanJiao(char c)
        {
            // 12288 is the ideographic space. 65281 to 65374 are the full-width ASCII forms,
            // shifted down by 65248, so 65313 becomes 65, 'A'.
            if (c == 12288)
            {
                return (char)32;
            }
            if (c > 65280 && c < 65375)
            {
                return (char)(c - 65248);
            }
            return c;
        }

        public static char Convert(char c)
        {
            //转化为半角
            c = ToBanJiao(c);
            // A character is mapped only when StringUtil.IsChinese accepts it and the table has an
            // entry; otherwise it is returned as is.
            if (StringUtil.IsChinese(c.ToString()))
            {
                if (_traditionalToSimplifiedMap.ContainsKey(c))
                {
                    c = _traditionalToSimplifiedMap[c];
                }
            }
            else
            {
                //转化为小写
                if (char.IsUpper(c))
                {
                    c = char.ToLower(c);
                }
            }
            return c;
        }
    }
}
