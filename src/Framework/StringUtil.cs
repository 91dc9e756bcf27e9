/*
 * Gathers string helpers: emoji removal, counting wide characters, sequential-placeholder
 * formatting, random codes, Base64 binary serialization, number and enum parsing with empty-input
 * defaults, and splitting to and joining from arrays and lists. The methods are mostly
 * independent. The Parse extensions and SplitToFloats test for empty input through IsEmpty, so
 * whitespace-only text counts as empty, while SplitToStrings and SplitToInts test only for null or
 * "". GenerateString keeps a static counter between calls. Failures are handled differently per
 * method: returning null or a default, logging through CLogger, or throwing.
 */
using System;
using System.Text.RegularExpressions;

namespace Framework
{
    /// <summary>
    /// 描述：字符串扩展操作
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// 移除所有emoji表情特殊字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string removeNonBmpUnicode(string str)
        {
            if (str == null)
            {
                return null;
            }
            // \p{Cs} matches UTF-16 surrogate code units, so every character outside the Basic
            // Multilingual Plane, such as most emoji, is removed in full while characters inside
            // it stay.
            str = Regex.Replace(str, "\\p{Cs}", string.Empty);
            return str;
        }

        /// <summary>
        /// 获取中文字符个数
        /// </summary>
        public static int GetChineseCharNum(string str)
        {
            if (str == null || str.Length == 0)
                return 0;

            int tempLen = str.Length;
            int i = 0;
            int iRetNum = 0;
            while (i < tempLen)
            {
                // Any code unit above 0x80 counts, not only Chinese ones: "ab中é" gives 2, and a
                // character stored as a surrogate pair counts twice.
                if (str[i] > 0x80)
                {
                    iRetNum++;
                }
                i++;
            }
            return iRetNum;
        }
        
        /// <summary>
        /// 计算文字的长度，中文两个计算，英文一个英文
        /// </summary>
        public static int GetLength(string str)
        {
            if (str == null || str.Length == 0)
                return 0;
            int tempLen = str.Length;
            // Starts from the unit count and adds one more for each unit above 0x80, so "ab中文"
            // gives 4 + 2 = 6.
            int iRetLen = tempLen;
            for (int i = 0; i < tempLen; i++)
            {
                if (str[i] > 0x80)
                {
                    iRetLen++;
                }
            }
            return iRetLen;
        }

        /// 判断是否包含中文
        public static bool IsChinese(string text)
        {
            bool isChina = false;
            // One character in U+4E00 to U+9FA5 anywhere in the text is enough; a null text makes
            // Regex.IsMatch throw.
            if (Regex.IsMatch(text, @"[\u4e00-\u9fa5]+"))
            {
                isChina = true;
            }
            return isChina;
        }

        /// 安全的转化为字符串，对象为null时不会报错
        public static string ToStringSafe(object obj)
        {
            return obj != null ? obj.ToString() : string.Empty;
        }

        /// 格式化字符串，与string.Format相比，不需要输入顺序参数，按照参数列表的顺序逐个替换大括号里边的内容
        /// 简化注简化string.Format繁琐的字符串拼接操作
        /// 示例一：StringUtil.FormatString("this is a String{},whose number is {}", "xyz", 12345)  =》 this is a Stringxyz,whose number is 12345
        /// 示例二：StringUtil.FormatString("float {} with 2 decimal digits is {:F2}",1.2345)  =>float 1.2345 with 2 decimal digits is 1.23
        public static string FormatString(string str, params object[] args)
        {
            int tagPos = -1;
            int num = 0;
            // Each '{' gets the next index written right after it, so "x{}y{:F2}" becomes
            // "x{0}y{1:F2}" before string.Format runs. The search resumes just after the brace,
            // over the inserted digits, which are never braces. More placeholders than arguments
            // makes string.Format throw FormatException.
            while ((tagPos = str.IndexOf("{", tagPos + 1)) != -1)
            {
                str = str.Insert(tagPos + 1, (num++) + string.Empty);
            }
            return string.Format(str, args);
        }

        /// <summary>
        /// Shared across calls and raised by each GenerateString call, so two calls within the same
        /// clock tick still get different seeds.
        /// </summary>
        private static int rep = 0;

        /// <summary>
        /// 生成字母和数字的随机组合
        /// </summary>
        /// <param name="codeCount">随机数数量</param>
        /// <returns>随机数</returns>
        public static string GenerateString(int codeCount)
        {
            string str = string.Empty;
            DateTime time = DateTime.Now;
            long lRandom = time.Ticks + rep;
            rep++;
            // The seed ORs the low 32 bits of ticks plus counter with that value shifted right by
            // the new counter; C# uses only the low six bits of a long shift count, so the shift
            // amount repeats every 64 calls.
            Random random = new Random((int)(lRandom & 0xffffffff) | (int)(lRandom >> rep));
            char ch;
            for (int i = 0; i < codeCount; i++)
            {
                // Each position is a digit or an uppercase letter with even odds; a count of zero
                // or less returns an empty string.
                if (random.Next(2) == 0)
                {
                    ch = (char)('0' + random.Next(10));
                }
                else
                {
                    ch = (char)('A' + random.Next(26));
                }
                str += ch.ToString();
            }
            return str;
        }

        /// <summary>
        /// 序列化对象为字符串
        /// </summary>
        /// <param name="obj">对象</param>
        public static string Serialize<T>(T obj)
        {
            // A null object is logged as a warning and gives null instead of an exception.
            if (obj == null)
            {
                CLogger.LogWarn("The serialize obj is null.");
                return null;
            }

            try
            {
                // BinaryFormatter needs the object's type and the types it holds to be marked
                // serializable; the bytes are returned as Base64 so Desrialize can read them back.
                System.Runtime.Serialization.IFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                bf.Serialize(stream, obj);
                stream.Position = 0;
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                stream.Flush();
                stream.Close();
                return Convert.ToBase64String(bytes);
            }
            catch (Exception e)
            {
                // Only the message of the original exception is carried into the new one.
                throw new Exception("Serialize fail, reason: " + e.Message);
            }
        }

        /// 反序列化字符串为对象
        public static T Desrialize<T>(string str, bool isInterruptException = true)
        {
            // Null or empty input returns default(T) with no logging.
            if (string.IsNullOrEmpty(str))
            {
                return default(T);
            }

            T obj = default(T);
            try
            {
                System.Runtime.Serialization.IFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                byte[] bytes = Convert.FromBase64String(str);
                System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes);
                obj = (T)bf.Deserialize(stream);
                stream.Flush();
                stream.Close();
            }
            catch (Exception e)
            {
                // When true, a bad Base64 string, a formatter error or a wrong cast is logged and
                // default(T) is returned; when false, the exception propagates to the caller.
                if (isInterruptException)
                {
                    CLogger.LogError("Deserialize fail, reason: " + e.Message);
                }
                else
                {
                    throw e;
                }
            }

            return obj;
        }

        /// 首字母大写
        /// <param name="strChange">要操作的字符串</param>
        public static string ChangeFirstLetterToUpper(string strChange)
        {
            try
            {
                // "abc" gives "Abc". An empty or null string makes this line throw, and the catch
                // then returns the input unchanged.
                string firstLetter = strChange.Substring(0, 1);//获取首字母
                string laststr = strChange.Substring(1, strChange.Length - 1);//截出剩下的字符串
                return firstLetter.ToUpper() + laststr;
            }
            catch
            {
                return strChange;
            }
        }

        // 获取字符串里的第一整数
        public static int GetFirstInt(string str)
        {
            int beginIdx = -1;
            int endIdx = str.Length;
            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                // Only ASCII '0' to '9' count as digits, so a minus sign is ignored: "ab-12c3"
                // gives 12 from indexes 3 and 4.
                bool isInt = ch >= '0' && ch < '9' + 1;
                if (beginIdx == -1 && isInt)
                {
                    beginIdx = i;
                }
                if (beginIdx != -1 && !isInt)
                {
                    endIdx = i;
                    break;
                }
            }
            // No digit at all returns -1; a digit run too long for int makes int.Parse throw
            // OverflowException.
            if (beginIdx == -1)
            {
                return -1;
            }
            return int.Parse(str.Substring(beginIdx, endIdx - beginIdx));
        }

        public static bool IsEmpty(this string soruce)
        {
            // Whitespace-only text counts as empty, since it is trimmed first.
            if (soruce == null || soruce.Trim().Length == 0)
            {
                return true;
            }

            return false;
        }

        public static int ParseInt(this string source)
        {
            return ParseInt(source, 0);
        }

        public static int ParseInt(this string source, int defaultValue)
        {
            // Only empty or whitespace text gets the default; any other text goes to Int32.Parse,
            // which throws on non-numeric input rather than falling back.
            return IsEmpty(source) ? defaultValue : Int32.Parse(source);
        }

        public static float ParseFloat(this string source)
        {
            return ParseFloat(source, 0f);
        }

        public static float ParseFloat(this string source, float defaultValue)
        {
            // Single.Parse reads the text with the current culture's number format.
            return IsEmpty(source) ? defaultValue : Single.Parse(source);
        }

        public static uint ParseUint(this string source)
        {
            return IsEmpty(source) ? 0 : UInt32.Parse(source);
        }

        public static byte ParseByte(this string source)
        {
            // Empty text gives 0; Byte.Parse throws OverflowException for values above 255.
            return IsEmpty(source) ? (byte)0 : Byte.Parse(source);
        }

        public static T ParseEnum<T>(this string source)
        {
            // The text must be the enum's numeric value, not a member name: "2" works, while "Red"
            // makes Int32.Parse throw. Enum.IsDefined with an int also throws when T's underlying
            // type is not int. Empty text or an undefined value ends in the "unknown" exception.
            if (!IsEmpty(source))
            {
                Int32 intValue = Int32.Parse(source);
                if (Enum.IsDefined(typeof(T), intValue))
                {
                    return (T)Enum.Parse(typeof(T), intValue.ToString());
                }
            }

            throw new Exception("unknown " + typeof(T).Name + " " + source);
        }

        public static T ParseEnum<T>(this string source, T defaultValue)
        {
            // The default covers empty text only; an undefined number still throws.
            if (IsEmpty(source))
            {
                return defaultValue;
            }

            Int32 intValue = Int32.Parse(source);
            if (Enum.IsDefined(typeof(T), intValue))
            {
                return (T)Enum.Parse(typeof(T), intValue.ToString());
            }

            throw new Exception("unknown " + typeof(T).Name + " " + source);
        }

        /// 分割字符串：分割成字符串数组，默认分隔符
        public static string[] SplitToStrings(this string fullStr, char separator = ',')
        {
            // Only null and "" give an empty array; empty pieces are kept, so "a,,b" gives three
            // items, one of them "".
            if (null == fullStr || string.Empty == fullStr)
                return new string[0];

            string[] strs = fullStr.Split(separator);
            return strs;
        }

        /// 分割字符串：分割成整数数组，默认分隔符
        public static int[] SplitToInts(this string intsStr, char separator = ',')
        {
            if (null == intsStr || string.Empty == intsStr)
                return new int[0];

            string[] strs = intsStr.Split(separator);
            int count = strs.Length;
            int[] ints = new int[count];

            // A piece that fails to parse is logged and stops the loop, leaving it and every later
            // entry at 0: "1,x,3" gives [1, 0, 0].
            try
            {
                for (int i = 0; i < count; i++)
                {
                    ints[i] = int.Parse(strs[i]);
                }
            }
            catch (Exception e)
            {
                CLogger.LogError("string \"" + intsStr + "\" can't split to int[] with separator '" + separator + "'\n" + e);
            }
            return ints;
        }

        // 分割字符串：分割成单精度浮点数数组，默认分隔符
        public static float[] SplitToFloats(this string floatsStr, char separator = ',')
        {
            // Unlike SplitToInts, whitespace-only text returns an empty array here instead of a
            // logged parse failure.
            if (IsEmpty(floatsStr))
                return new float[0];

            string[] strs = floatsStr.Split(separator);
            int count = strs.Length;
            float[] floats = new float[count];

            try
            {
                for (int i = 0; i < count; i++)
                {
                    // float.Parse uses the current culture, as ParseFloat does.
                    floats[i] = float.Parse(strs[i]);
                }
            }
            catch (Exception e)
            {
                CLogger.LogError("string \"" + floatsStr + "\" can't split to float[] with separator '" + separator + "'\n" + e);
            }
            return floats;
        }

        public static string ConvertToString(this int[] intArray, char separator = ',')
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The separator goes between items only, so an empty array gives "" and {1, 2, 3}
            // gives "1,2,3".
            for (int i = 0, count = intArray.Length; i < count; i++)
            {
                sb.Append(intArray[i]);
                if (i != count - 1)
                {
                    sb.Append(separator);
                }
            }

            return sb.ToString();
        }

        public static string ConvertToString(this float[] floatArray, char separator = ',')
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0, count = floatArray.Length; i < count; i++)
            {
                // Append(float) formats each value with the current culture.
                sb.Append(floatArray[i]);
                if (i != count - 1)
                {
                    sb.Append(separator);
                }
            }

            return sb.ToString();
        }

        public static string ConvertToString(this System.Collections.Generic.List<int> intList, char separator = ',')
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0, count = intList.Count; i < count; i++)
            {
                sb.Append(intList[i]);
                if (i != count - 1)
                {
                    sb.Append(separator);
                }
            }

            return sb.ToString();
        }

        public static string ConvertToString(this System.Collections.Generic.List<float> floatList, char separator = ',')
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0, count = floatList.Count; i < count; i++)
            {
                sb.Append(floatList[i]);
                if (i != count - 1)
                {
                    sb.Append(separator);
                }
            }

            return sb.ToString();
        }

        public static string ConvertToString(this object[] objArray, char separator = ',')
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0, count = objArray.Length; i < count; i++)
            {
                // A null element appends nothing, so {"a", null, "b"} gives "a,,b".
                sb.Append(objArray[i]);
                if (i != count - 1)
                {
                    sb.Append(separator);
                }
            }

            return sb.ToString();
        }

        public static string ConvertToString(this System.Collections.Generic.List<string> strList, char separator = ',')
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0, count = strList.Count; i < count; i++)
            {
                sb.Append(strList[i]);
                if (i != count - 1)
                {
                    sb.Append(separator);
                }
            }

            return sb.ToString();
        }

        public static string ConvertToString(this System.Collections.Generic.List<object> objList, char separator = ',')
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0, count = objList.Count; i < count; i++)
            {
                sb.Append(objList[i]);
                if (i != count - 1)
                {
                    sb.Append(separator);
                }
            }

            return sb.ToString();
        }
    }
}
