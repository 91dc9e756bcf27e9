// Stand-in for DOTween's DG.Tweening.Core.TweenerCore: the tweener of a value of type T, read through a
// getter (or given) at its first step and written through a setter.
using System;

namespace DG.Tweening.Core
{
    public sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> m_Getter;
        private readonly DOSetter<T> m_Setter;
        private readonly Func<T, T, float, T> m_Lerp;
        private T m_Start;
        private readonly T m_End;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T start, T end, float duration, Func<T, T, float, T> lerp)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_Start = start;
            m_End = end;
            m_Duration = duration;
            m_Lerp = lerp;
        }

        internal override void Startup()
        {
            if (m_Getter != null)
            {
                m_Start = m_Getter();
            }
        }

        internal override void Apply(float easedPosition)
        {
            m_Setter(m_Lerp(m_Start, m_End, easedPosition));
        }
    }
}
