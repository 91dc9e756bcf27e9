// Stand-in for the Unity engine's UnityEngine.Rendering.ShadowCastingMode: how a Renderer casts shadows
// (stored only; nothing is drawn).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }
}
