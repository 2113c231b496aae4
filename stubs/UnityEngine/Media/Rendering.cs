// Stand-in for UnityEngine's rendering components (Renderer, MeshRenderer, MeshFilter, ParticleSystem, GUIText, GL; Unity 4 API): state only, nothing is drawn; see README.md.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;

        public bool enabled = true;

        public Material material
        {
            get { return mat ?? (mat = new Material(Shader.Find("Diffuse"))); }
            set { mat = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets the flag: no particles are emitted, and a non-looping system never stops
        /// by itself, unlike in Unity.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class GUIText : Behaviour
    {
        public string text;
    }

    public static class GL
    {
        public const int LINES = 1;
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
    }
}
