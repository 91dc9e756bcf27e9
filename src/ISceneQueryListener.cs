using UnityEngine;

/// <summary>
/// What SceneQuery reports a touch to: ground that can be walked to, an object touched, or nothing.
/// </summary>
public interface ISceneQueryListener
{
    bool HasPathTo(float x, float y);

    void OnFindWay(float x, float y);

    void OnSelectObject(GameObject go);

    void OnTouchNone(Vector2 position);
}
