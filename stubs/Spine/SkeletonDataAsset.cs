// Stand-in for spine-unity's Spine.Unity.SkeletonDataAsset: the asset a skeleton component is made
// from. It holds the SkeletonData it is given (no file is read). Copies of a GameObject share it.
namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        private readonly SkeletonData m_Data;

        public SkeletonDataAsset(SkeletonData data)
        {
            m_Data = data;
            name = data == null ? "" : data.Name;
        }

        public SkeletonData GetSkeletonData(bool quiet)
        {
            return m_Data;
        }
    }
}
