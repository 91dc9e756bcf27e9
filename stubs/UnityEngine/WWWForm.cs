// Stand-in for the Unity engine's UnityEngine.WWWForm: fields sent as an
// application/x-www-form-urlencoded body, in the order they were added.
using System;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly StringBuilder m_Fields = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (m_Fields.Length > 0)
            {
                m_Fields.Append('&');
            }
            m_Fields.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value));
        }

        internal byte[] data
        {
            get { return Encoding.UTF8.GetBytes(m_Fields.ToString()); }
        }
    }
}
