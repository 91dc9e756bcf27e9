/*
 * Reads and writes game settings kept as key=value; text. Parse splits on ';' and then on '=' and
 * keeps entries that give exactly two parts. They go into a static dictionary, so every instance
 * sees the same values and the last Parse wins. The typed properties read that dictionary, falling
 * back to a default when the key is absent, and write values back as integers; ToString rebuilds
 * the text.
 */
using System.Collections.Generic;
using System.Text;

namespace Framework
{
    public class GameConstParser
    {
        private const string _GameConfigUrlType = "gameConfigUrlType";
        private const string _GameConfigChannel = "gameConfigChannel";
        private const string _GameConfigAdSDK = "gameConfigAdSDK";
        /// <summary>
        /// Static, so all instances share it.
        /// </summary>
        private static Dictionary<string, string> _setting = new Dictionary<string, string>();

        public GameConstParser()
        {

        }

        /// <summary>
        /// Clears earlier settings first, so null or empty content leaves none. An entry is kept
        /// only when splitting it on '=' gives exactly two parts, and a repeated key makes
        /// Dictionary.Add throw.
        /// </summary>
        public void Parse(string content)
        {
            _setting.Clear();

            if (!string.IsNullOrEmpty(content))
            {
                string[] kvPairStrs = StringUtil.SplitToStrings(content, ';');
                for (int i = 0, count = kvPairStrs.Length; i < count; ++i)
                {
                    if (!string.IsNullOrEmpty(kvPairStrs[i]))
                    {
                        string[] kvPair = StringUtil.SplitToStrings(kvPairStrs[i], '=');
                        if (kvPair.Length == 2)
                        {
                            _setting.Add(kvPair[0], kvPair[1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each pair followed by ';' in the dictionary's enumeration order, the same form
        /// Parse reads.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in _setting)
            {
                sb.Append(item.Key);
                sb.Append("=");
                sb.Append(item.Value);
                sb.Append(";");
            }

            return sb.ToString();
        }

        public EGameConfigUrlType gameConfigUrlType
        {
            get
            {
                bool has = _setting.ContainsKey(_GameConfigUrlType);
                if (!has)
                {
                    //默认不需要下载热更版本
                    return EGameConfigUrlType.NotHotUpdate;
                }

                // int.Parse throws on a value that is not an integer, and the enum cast does not
                // check that the number names a member.
                int value = int.Parse(_setting[_GameConfigUrlType]);
                return (EGameConfigUrlType) value;
            }
            set
            {
                // Stored as the enum's integer text so that Parse and the getter can read it back.
                _setting[_GameConfigUrlType] = ((int) value).ToString();
            }
        }
        
        public EGameConfigChannel gameConfigChannel
        {
            get
            {
                bool has = _setting.ContainsKey(_GameConfigChannel);
                if (!has)
                {
                    return EGameConfigChannel.Common;
                }

                // Same parsing rules as gameConfigUrlType; a missing key gives Common.
                int value = int.Parse(_setting[_GameConfigChannel]);
                return (EGameConfigChannel) value;
            }
            set
            {
                _setting[_GameConfigChannel] = ((int) value).ToString();
            }
        }

        public EGameConfigAdSdk gameConfigAdSdk
        {
            get
            {
                bool has = _setting.ContainsKey(_GameConfigAdSDK);
                if (!has)
                {
                    return EGameConfigAdSdk.Topon;
                }

                // Same parsing rules; a missing key gives Topon.
                int value = int.Parse(_setting[_GameConfigAdSDK]);
                return (EGameConfigAdSdk) value;
            }
            set
            {
                _setting[_GameConfigAdSDK] = ((int) value).ToString();
            }
        }
    }
}
