// Stand-in for DOTween's DG.Tweening.TweenCallback: the callback a tween calls (OnComplete).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
