using System.Security.Cryptography;
using System.Text;

namespace Framework
{
    public static class MD5Hash
    {
        /// <summary>
        /// The MD5 of the string's UTF-8 bytes, as 32 lower-case hex digits.
        /// </summary>
        public static string Get(string input)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
