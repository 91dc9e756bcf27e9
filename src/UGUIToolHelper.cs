using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The touch state the scene reads: the first finger, which the engine also reports as the left
/// mouse button, so touch and mouse work alike.
/// </summary>
public static class UGUIToolHelper
{
    /// <summary>
    /// Screen pixels a touch must move between press and release to count as a drag.
    /// </summary>
    public static float touchDragThreshold = 10f;

    /// <summary>
    /// True in the frame a touch begins.
    /// </summary>
    public static bool IsTouchDown()
    {
        return Input.GetMouseButtonDown(0);
    }

    /// <summary>
    /// True in the frame a touch ends.
    /// </summary>
    public static bool IsTouchUp()
    {
        return Input.GetMouseButtonUp(0);
    }

    /// <summary>
    /// True while the touch is over a UI element that takes raycasts; false without an event
    /// system.
    /// </summary>
    public static bool IsOverUI()
    {
        EventSystem eventSystem = EventSystem.current;
        return eventSystem != null && eventSystem.IsPointerOverGameObject();
    }

    /// <summary>
    /// Screen position of the touch, in pixels from the bottom left.
    /// </summary>
    public static Vector2 GetTouchPosition()
    {
        return Input.mousePosition;
    }
}
