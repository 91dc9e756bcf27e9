using UnityEngine;

/// <summary>
/// Scrolls the texture of the object's material with the main camera: the offset is the camera's
/// position times the speeds, so the surface drifts as the camera moves and rests while it rests.
/// Scene elements marked to move get it with their speeds.
/// </summary>
public class ScrollMaterialUV_FollowMainCamera : MonoBehaviour
{
    public float scrollSpeed_X;
    public float scrollSpeed_Y;

    private Renderer _renderer;

    void Start()
    {
        // The component may sit on the root of a prefab whose renderer is on a child.
        _renderer = GetComponentInChildren<Renderer>();
        if (_renderer == null)
        {
            enabled = false;
        }
    }

    void LateUpdate()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        Vector3 camPos = cam.transform.position;
        // % 1 keeps the offset within one texture repeat.
        _renderer.material.mainTextureOffset = new Vector2((camPos.x * scrollSpeed_X) % 1f, (camPos.y * scrollSpeed_Y) % 1f);
    }
}
