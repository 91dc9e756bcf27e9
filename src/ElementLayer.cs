/// <summary>
/// Where a scene object is drawn. The first four are DepthFilter's depth bands and index its
/// tables; Normal is the dynamic band, whose depth follows y. The others only choose a sorting
/// order (SceneObjectBase.AdjustLayer) and are never given to DepthFilter.
/// </summary>
public enum ElementLayer : byte
{
    STATIC_LOW_SCENE = 0,
    DYNAMIC_SCENE = 1,
    STAIC_HIGH_SCENE = 2,
    SCREEN_EFFECT = 3,

    Normal = DYNAMIC_SCENE,
    None = 4,
    Terrain = 5,
    LowerGround = 6,
    Ground = 7,
    Overlay = 8,
}
