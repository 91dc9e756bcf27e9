// Stand-in for the Unity engine's UnityEngine.Networking.UnityWebRequestAsyncOperation: done when its
// request is.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest)
        {
            this.webRequest = webRequest;
        }

        public UnityWebRequest webRequest { get; private set; }

        internal override bool IsDoneInternal()
        {
            return webRequest.isDone;
        }
    }
}
