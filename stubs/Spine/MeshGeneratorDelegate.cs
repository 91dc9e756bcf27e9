// Stand-in for spine-unity's Spine.Unity.MeshGeneratorDelegate: the type of a mesh generation hook (no
// component of the stand-in calls one).
namespace Spine.Unity
{
    public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);
}
