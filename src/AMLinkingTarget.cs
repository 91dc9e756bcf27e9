/// <summary>
/// The linking effect between two objects of a take; a linkingTarget event hands its two ends to
/// the event handler, each with the node mode the take gives it as a number.
/// </summary>
public class AMLinkingTarget
{
    public enum TargetNodeMode
    {
    }
}
