// Stand-in for the Unity engine's UnityEngine.ScriptableObject: the base of data assets, objects that
// hold serialized data and live outside GameObjects.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
