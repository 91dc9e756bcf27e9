/*
 * Fades alpha toward toAlpha over unscaled time. Begin records the start alpha of the object's
 * CanvasGroup, or else of each Graphic found under it, then restarts the base timer with Play.
 * Each frame OnTween blends every recorded alpha toward toAlpha by the elapsed share. Calling
 * Begin again mid-fade starts from the alpha shown at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework;

/// <summary>
/// Fades a GameObject's alpha: its CanvasGroup when it has one, else every Graphic on it and its
/// children, each from its own alpha.
/// </summary>
public class UITweenFadeTo : UITweenBase
{
    private CanvasGroup group;
    private Graphic[] graphics;
    private float[] fromAlphas;
    private float toAlpha;

    public static UITweenFadeTo Begin(GameObject go, float duration, float alpha)
    {
        UITweenFadeTo tween = GameObjectUtil.AddComponentOnce<UITweenFadeTo>(go);
        tween.group = go.GetComponent<CanvasGroup>();
        if (tween.group != null)
        {
            tween.fromAlphas = new float[] { tween.group.alpha };
        }
        else
        {
            tween.graphics = go.GetComponentsInChildren<Graphic>();
            tween.fromAlphas = new float[tween.graphics.Length];
            for (int i = 0; i < tween.graphics.Length; i++)
            {
                // Each Graphic keeps its own start. With toAlpha 0 and factor 0.5, a graphic that
                // started at 0.8 shows 0.4, and one that started at 0.4 shows 0.2.
                tween.fromAlphas[i] = tween.graphics[i].color.a;
            }
        }
        tween.toAlpha = alpha;
        tween.Play(duration);
        return tween;
    }

    protected override void OnTween(float factor)
    {
        if (group != null)
        {
            group.alpha = Mathf.Lerp(fromAlphas[0], toAlpha, factor);
            return;
        }
        for (int i = 0; i < graphics.Length; i++)
        {
            Color color = graphics[i].color;
            color.a = Mathf.Lerp(fromAlphas[i], toAlpha, factor);
            graphics[i].color = color;
        }
    }
}
