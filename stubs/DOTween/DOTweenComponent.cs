// Stand-in for DOTween's DG.Tweening.Core.DOTweenComponent: the hidden "[DOTween]" object made on the
// first tween; its Update steps every tween with the frame's Time.deltaTime. When it is destroyed (as
// when the engine resets) the tweens go with it.
using UnityEngine;

namespace DG.Tweening.Core
{
    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.StepAll(Time.deltaTime);
        }

        void OnDestroy()
        {
            DOTween.Clear(this);
        }
    }
}
