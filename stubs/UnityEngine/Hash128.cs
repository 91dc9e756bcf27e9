// Stand-in for the Unity engine's UnityEngine.Hash128: a 128-bit hash as 32 hex digits.
namespace UnityEngine
{
    public struct Hash128
    {
        private readonly string m_Hex;

        internal Hash128(string hex)
        {
            m_Hex = string.IsNullOrEmpty(hex) ? null : hex.ToLowerInvariant();
        }

        public override string ToString()
        {
            return m_Hex ?? "00000000000000000000000000000000";
        }
    }
}
