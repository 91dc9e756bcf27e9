using UnityEngine;

/// <summary>
/// Fits a UITableview to the screen resolution. The table reads the sizes of its viewport and
/// content from sizeDelta, which is their size only while their anchors meet; a rectangle that its
/// anchors stretch takes its size from its parent, and so from the resolution.
/// </summary>
public static class UITableviewSizer
{
    /// <summary>
    /// Gives the viewport and the content anchors at their pivot and a sizeDelta equal to the size
    /// they now have, keeping their position.
    /// </summary>
    public static void ScaleTableview(UITableview tableview)
    {
        FixSize(tableview.GetViewport());
        FixSize((RectTransform)tableview.GetContent().transform);
    }

    private static void FixSize(RectTransform rect)
    {
        Vector3 position = rect.localPosition;
        Vector2 size = rect.rect.size;
        rect.anchorMin = rect.pivot;
        rect.anchorMax = rect.pivot;
        rect.sizeDelta = size;
        rect.localPosition = position;
    }
}
