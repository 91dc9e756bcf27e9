// Stand-in for the Unity engine's UnityEngine.ParticleSystemRenderer: the Renderer of a ParticleSystem,
// added with it (nothing is drawn).
namespace UnityEngine
{
    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
