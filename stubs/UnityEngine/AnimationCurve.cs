// Stand-in for the Unity engine's UnityEngine.AnimationCurve: keys in time order, joined by cubic
// Hermite segments from the keys' tangents (an infinite tangent holds the value until the next key).
// Before the first key and after the last the curve keeps the end key's value; with no keys it is 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        private List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        /// <summary>
        /// The index the key got; -1 (and no key added) when a key has that time already.
        /// </summary>
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time)
            {
                i++;
            }
            if (i < m_Keys.Count && m_Keys[i].time == key.time)
            {
                return -1;
            }
            m_Keys.Insert(i, key);
            return i;
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            int next = 1;
            while (next < m_Keys.Count && m_Keys[next].time < time)
            {
                next++;
            }
            if (next == m_Keys.Count)
            {
                return m_Keys[next - 1].value;
            }
            Keyframe a = m_Keys[next - 1];
            Keyframe b = m_Keys[next];
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
            {
                return a.value;
            }
            float dt = b.time - a.time;
            float s = (time - a.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
                + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
