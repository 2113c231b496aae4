// Stand-in for UnityEngine's data assets (ScriptableObject, TextAsset, Texture/Texture2D, Shader, Material, Mesh; Unity 4 API): plain holders; see README.md.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public byte[] bytes { get { return data; } }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        Shader() { }

        // Off the device every shader name is found: the same Shader object per name.
        public static Shader Find(string name)
        {
            Shader s;
            if (!found.TryGetValue(name, out s) || s == null)
            {
                s = new Shader();
                s.name = name;
                found[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;

        Material() : this(Shader.Find("Diffuse")) { }

        public Material(Shader shader) { this.shader = shader; }

        // A shader given as source text: the shader is named by its first quoted string.
        public Material(string contents)
        {
            int a = contents.IndexOf('"'), b = a < 0 ? -1 : contents.IndexOf('"', a + 1);
            shader = Shader.Find(b > a ? contents.Substring(a + 1, b - a - 1) : "Hidden/Unnamed");
        }

        public bool SetPass(int pass) { return true; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv2 = new Vector2[0];
    }
}
