/// <summary>
/// Called with a UI tween that has finished.
/// </summary>
public delegate void OnUITweenFinish(UITweenBase tween);
