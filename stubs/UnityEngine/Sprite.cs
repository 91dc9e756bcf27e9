// Stand-in for the Unity engine's UnityEngine.Sprite: a named image that UI Images show (nothing is
// drawn).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
