// Stand-in for the Unity engine's UnityEngine.AndroidJavaObject (the JNI bridge to a Java object).
// There is no Android device here: as in Unity off-device, no Java object can be reached, so
// making a handle (AndroidJavaClass) throws and nothing is ever called.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject(string className)
        {
            throw NoDevice(className);
        }

        public void Call(string methodName, params object[] args)
        {
            throw NoDevice(methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            throw NoDevice(fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw NoDevice(methodName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            throw NoDevice(methodName);
        }

        private static Exception NoDevice(string name)
        {
            return new Exception("JNI: no Java VM, Android calls work on an Android device only (" + name + ")");
        }
    }
}
