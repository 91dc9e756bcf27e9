namespace Framework
{
    /// <summary>
    /// Scroll direction of the loop lists. The value is also the axis index (x = 0, y = 1) of
    /// Vector2 and RectTransform.Axis.
    /// </summary>
    public enum ScrollDir
    {
        Horizontal = 0,
        Vertical = 1
    }
}
