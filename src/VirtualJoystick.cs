using UnityEngine;

/// <summary>
/// The on-screen joystick; only its handler type is here. The handler gets the stick's direction.
/// </summary>
public class VirtualJoystick
{
    public class JoystickHandlerEntry
    {
        public delegate void JoystickHandler(Vector2 direction);
    }
}
