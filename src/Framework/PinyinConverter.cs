/*
 * Reduces a string to an uppercase run of pinyin initials, digits and letters. HZToPYSimple
 * encodes the text with code page 936 and walks the bytes. It hands each two-byte pair whose first
 * byte is above 127 to HZToCode, which finds the initial by comparing the pair's 16-bit value with
 * ascending range bounds. Single-byte letters and digits are kept and other single bytes are
 * dropped. Any exception from either method is rethrown wrapped.
 */
using System;
using System.Text;

namespace Framework
{
    public static class PinyinConverter
    {
        /// <summary>
        /// CodePagesEncodingProvider.Instance hands out code page 936 directly, so this field does
        /// not depend on the provider being registered with Encoding.
        /// </summary>
        private static readonly Encoding GB2312 = CodePagesEncodingProvider.Instance.GetEncoding(936);

        public static String HZToPYSimple(String chineseStr)
        {
            try
            {
                byte[] strBytes = GB2312.GetBytes(chineseStr);
                String strReturn = string.Empty;
                int i = 0;
                while (i < strBytes.Length)
                {
                    // A lone final byte cannot start a pair, so it is kept only as a letter or
                    // digit; for "ab1!" the result is "AB1".
                    if (i == strBytes.Length - 1)
                    {
                        if (char.IsNumber((char)strBytes[i]) || char.IsLetter((char)strBytes[i]))
                        {
                            strReturn += ((char)strBytes[i++]);
                        }
                        else
                        {
                            i++;
                            continue;
                        }
                    }
                    else if (strBytes[i] > 127)
                    {
                        String code = GB2312.GetString(strBytes, i, 2);
                        code = HZToCode(code);
                        // HZToCode returns an empty string for values outside its ranges; nothing
                        // is then added for that pair, but both bytes are still skipped.
                        if (code.Length > 0)
                        {
                            strReturn += code[0];
                        }
                        i += 2;
                    }
                    else if (char.IsNumber((char)strBytes[i]) || char.IsLetter((char)strBytes[i]))
                    {
                        strReturn += ((char)strBytes[i++]);
                    }
                    else
                    {
                        i++;
                        continue;
                    }
                }
                return strReturn.ToUpper();
            }
            catch (Exception ex)
            {
                throw new Exception("错误:", ex);
            }
        }

        private static String HZToCode(String chineseStr)
        {
            try
            {
                String strReturn = string.Empty;
                byte[] buffer = GB2312.GetBytes(chineseStr);
                if (buffer.Length > 1)
                {
                    // The two bytes form one big-endian value: 0xB0 and 0xA1 give 0xB0A1, which
                    // falls in the first range and yields "A".
                    int tag1 = buffer[0], tag2 = buffer[1];
                    int tag = (tag1 << 8) + tag2;
                    int[] limitArr = {
                    0xB0A1,0xB0C5,0xB2C1,0xB4EE,/*A,B,C,D*/
                    0xB6EA,0xB7A2,0xB8C1,0xB9FE,/*E,F,G,H*/
                    0xBBF7,0xBBF7,0xBFA6,0xC0AC,/*I,J,K,L*/
                    0xC2E8,0xC4C3,0xC5B6,0xC5BE,/*M,N,O,P*/
                    0xC6DA,0xC8BB,0xC8F6,0xCBFA,/*Q,R,S,T*/
                    0xCDDA,0xCDDA,0xCDDA,0xCEF4,/*U,V,W,X*/
                    0xD1B9,0xD4D1 /*Y,Z*/
                };
                    // Each letter owns the values from its bound up to the next bound, and the
                    // last one uses 55290 as its upper limit. Where neighbouring bounds are equal
                    // the range is empty, so that letter is never returned. Values below the first
                    // bound give an empty string.
                    for (int i = 0; i < 26; i++)
                    {
                        int max = 55290;
                        if (i != 25)
                            max = limitArr[i + 1];
                        if (limitArr[i] <= tag && tag < max)
                        {
                            // Byte 65 + i encodes the ASCII capital letter for range i.
                            strReturn = GB2312.GetString(new byte[] { (byte)(65 + i) });
                            break;
                        }
                    }
                }
                return strReturn;
            }
            catch (Exception ex)
            {
                throw new Exception("错误:", ex);
            }
        }
    }
}
