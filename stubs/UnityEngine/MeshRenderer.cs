// Stand-in for the Unity engine's UnityEngine.MeshRenderer: a Renderer for meshes (nothing is drawn).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
