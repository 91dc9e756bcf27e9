/*
 * Parses and writes resource-loading settings kept as key=value; text, splitting on ';' and then
 * '=' and keeping two-part entries. The values live in a static dictionary shared by all
 * instances. isLuaBundle and resLoadMode read it with defaults when a key is missing and write
 * their values back as text.
 */
using System.Collections.Generic;
using System.Text;

namespace Framework
{
    public class ResourceLoadModeParser
    {
        private const string IsLuaBundleKey = "isLuaBundle";
        private const string ResLoadModeKey = "resLoadMode";
        /// <summary>
        /// Static, so all instances share it and each Parse replaces everything in it.
        /// </summary>
        private static Dictionary<string, string> _setting = new Dictionary<string, string>();

        public ResourceLoadModeParser()
        {

        }

        /// <summary>
        /// Entries that do not split into exactly two parts on '=' are skipped, and a repeated key
        /// makes Dictionary.Add throw.
        /// </summary>
        public void Parse(string content)
        {
            _setting.Clear();

            if(!string.IsNullOrEmpty(content))
            {
                string[] kvPairStrs = StringUtil.SplitToStrings(content, ';');
                for(int i=0,count=kvPairStrs.Length;i<count;++i)
                {
                    if (!string.IsNullOrEmpty(kvPairStrs[i]))
                    {
                        string[] kvPair = StringUtil.SplitToStrings(kvPairStrs[i], '=');
                        if(kvPair.Length == 2)
                        {
                            _setting.Add(kvPair[0], kvPair[1]);
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach(var item in _setting)
            {
                sb.Append(item.Key);
                sb.Append("=");
                sb.Append(item.Value);
                sb.Append(";");
            }

            return sb.ToString();
        }

        public bool isLuaBundle
        {
            get
            {
                bool has = _setting.ContainsKey(IsLuaBundleKey);
                if(!has)
                {
                    return false;
                }

                // Any stored value other than "0" counts as true, so "2" or "yes" also read as
                // true.
                return _setting[IsLuaBundleKey] != "0";
            }
            set
            {
                _setting[IsLuaBundleKey] = value ? "1" : "0";
            }
        }

        public ResourceLoadMode resLoadMode
        {
            get
            {
                bool has = _setting.ContainsKey(ResLoadModeKey);
                if(!has)
                {
                    // A missing key falls back to DIRECT.
                    return ResourceLoadMode.DIRECT;
                }

                // int.Parse throws on text that is not an integer, and the enum cast does not
                // check that the number names a member.
                int value = int.Parse(_setting[ResLoadModeKey]);
                return (ResourceLoadMode)value;
            }
            set
            {
                _setting[ResLoadModeKey] = ((int) value).ToString();
            }
        }
    }
}
