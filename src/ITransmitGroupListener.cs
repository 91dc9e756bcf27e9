/// <summary>
/// Hears a target enter a transmit group (the entered end, then the other end) or leave it (all
/// positions 0).
/// </summary>
public interface ITransmitGroupListener
{
    void OnTransmitTo(bool enter, int id, float fromX, float fromY, float toX, float toY);
}
