// Stand-in for DOTween's DG.Tweening.Tweener: a tween of one value, from a start to an end value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }
}
