// Stand-in for the Unity engine's UnityEngine.AssetBundleRequest: the stand-in loads at once, so the
// request is done when made; a coroutine that yields it resumes in the next frame.
namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
            SetDone();
        }

        public Object asset { get; private set; }
    }
}
