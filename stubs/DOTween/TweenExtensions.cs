// Stand-in for DOTween's DG.Tweening.TweenExtensions: control of a running tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween where it is; with complete it first jumps to the end and calls OnComplete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.m_Active)
            {
                return;
            }
            if (complete)
            {
                t.Finish();
            }
            else
            {
                DOTween.Remove(t);
            }
        }
    }
}
