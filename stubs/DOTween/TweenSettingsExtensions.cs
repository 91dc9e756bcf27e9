// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions: the chained settings of a tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The callback called when the tween reaches its end (or is killed with complete).
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.m_Active)
            {
                t.m_OnComplete = action;
            }
            return t;
        }

        /// <summary>
        /// The object the tween works on, by which DOTween.Kill finds it.
        /// </summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null && t.m_Active)
            {
                t.target = target;
            }
            return t;
        }
    }
}
