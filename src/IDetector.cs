using UnityEngine;

/// <summary>
/// The area around a point that decides which scene objects are shown.
/// </summary>
public interface IDetector
{
    Vector2 Position { get; }

    bool IsDetected(Rect bounds);
}
