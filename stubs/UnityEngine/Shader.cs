// Stand-in for the Unity engine's UnityEngine.Shader: a named shader (nothing is compiled or drawn).
// Find gives a shader of that name.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private Shader(string name)
        {
            this.name = name;
        }

        public static Shader Find(string name)
        {
            return string.IsNullOrEmpty(name) ? null : new Shader(name);
        }
    }
}
