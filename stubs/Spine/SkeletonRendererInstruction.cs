// Stand-in for spine-unity's Spine.Unity.SkeletonRendererInstruction: what a render instruction hook
// is handed (nothing is rendered by the stand-in).
namespace Spine.Unity
{
    public class SkeletonRendererInstruction
    {
    }
}
