// Stand-in for the Unity engine's UnityEngine.UI.LayoutRebuilder. The stand-in has no layout groups or
// fitters, so a rebuild has nothing to lay out: RectTransforms keep the sizes and positions they were given.
namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
