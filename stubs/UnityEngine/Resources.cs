// Stand-in for the Unity engine's UnityEngine.Resources: the stand-in frees nothing itself, so
// UnloadUnusedAssets finishes at once.
namespace UnityEngine
{
    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.SetDone();
            return operation;
        }
    }
}
