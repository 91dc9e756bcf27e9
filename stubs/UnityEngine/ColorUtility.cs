// Stand-in for the Unity engine's UnityEngine.ColorUtility: HTML colour strings.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        private static readonly Dictionary<string, string> s_Named = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "red", "FF0000" },
            { "cyan", "00FFFF" },
            { "blue", "0000FF" },
            { "darkblue", "0000A0" },
            { "lightblue", "ADD8E6" },
            { "purple", "800080" },
            { "yellow", "FFFF00" },
            { "lime", "00FF00" },
            { "fuchsia", "FF00FF" },
            { "white", "FFFFFF" },
            { "silver", "C0C0C0" },
            { "grey", "808080" },
            { "black", "000000" },
            { "orange", "FFA500" },
            { "brown", "A52A2A" },
            { "maroon", "800000" },
            { "green", "008000" },
            { "olive", "808000" },
            { "navy", "000080" },
            { "teal", "008080" },
            { "aqua", "00FFFF" },
            { "magenta", "FF00FF" }
        };

        /// <summary>
        /// Parses "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" (alpha 1 when absent) or one of Unity's
        /// colour names; false, with a zero colour, for anything else.
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default(Color);
            if (string.IsNullOrEmpty(htmlString))
            {
                return false;
            }
            string hex;
            if (htmlString[0] == '#')
            {
                hex = htmlString.Substring(1);
            }
            else if (!s_Named.TryGetValue(htmlString, out hex))
            {
                return false;
            }
            if (hex.Length == 3 || hex.Length == 4)
            {
                char[] doubled = new char[hex.Length * 2];
                for (int i = 0; i < hex.Length; i++)
                {
                    doubled[i * 2] = hex[i];
                    doubled[i * 2 + 1] = hex[i];
                }
                hex = new string(doubled);
            }
            if (hex.Length != 6 && hex.Length != 8)
            {
                return false;
            }
            byte[] channels = { 0, 0, 0, 255 };
            for (int i = 0; i < hex.Length / 2; i++)
            {
                if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out channels[i]))
                {
                    return false;
                }
            }
            color = new Color(channels[0] / 255f, channels[1] / 255f, channels[2] / 255f, channels[3] / 255f);
            return true;
        }
    }
}
