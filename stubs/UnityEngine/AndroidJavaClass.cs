// Stand-in for the Unity engine's UnityEngine.AndroidJavaClass (a JNI handle on a Java class for its
// static members). No device here: the constructor throws, as in Unity off-device.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
