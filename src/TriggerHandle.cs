/// <summary>
/// Called by the quadtree for each object the detector reaches.
/// </summary>
public delegate void TriggerHandle(ISceneObject obj);
