// Stand-in for UnityEngine.Material and Shader (Unity's engine is not available here): Get returns what Set stored.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Property values by name. A blank material has no properties: HasProperty is true once a value has been
    /// set, and Get of a property never set gives Unity's empty value (clear colour, 0, null).
    /// </summary>
    public class Material : Object
    {
        private Shader shaderValue;
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        /// <summary>The renderer whose own copy this is (made by Renderer.material or materials), if any.</summary>
        internal Renderer instanceOwner;

        internal Material() : this(Shader.Find("Standard"))
        {
        }

        public Material(Shader _shader)
        {
            shaderValue = _shader;
        }

        public Material(Material _source)
        {
            name = _source.name;
            shaderValue = _source.shaderValue;
            colors = new Dictionary<string, Color>(_source.colors);
            floats = new Dictionary<string, float>(_source.floats);
            textures = new Dictionary<string, Texture>(_source.textures);
            keywords = new HashSet<string>(_source.keywords);
        }

        public Shader shader
        {
            get { return shaderValue; }
            set { shaderValue = value; }
        }

        public bool HasProperty(string _name)
        {
            return colors.ContainsKey(_name) || floats.ContainsKey(_name) || textures.ContainsKey(_name);
        }

        public void SetColor(string _name, Color _value)
        {
            colors[_name] = _value;
        }

        public Color GetColor(string _name)
        {
            return colors.TryGetValue(_name, out Color value) ? value : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string _name, float _value)
        {
            floats[_name] = _value;
        }

        public float GetFloat(string _name)
        {
            return floats.TryGetValue(_name, out float value) ? value : 0f;
        }

        public void SetTexture(string _name, Texture _value)
        {
            textures[_name] = _value;
        }

        public Texture GetTexture(string _name)
        {
            return textures.TryGetValue(_name, out Texture value) ? value : null;
        }

        public void EnableKeyword(string _keyword)
        {
            keywords.Add(_keyword);
        }

        public void DisableKeyword(string _keyword)
        {
            keywords.Remove(_keyword);
        }

        public bool IsKeywordEnabled(string _keyword)
        {
            return keywords.Contains(_keyword);
        }

        /// <summary>
        /// Sets each colour and float to the blend of the two materials' values at _t; a property that only one
        /// of them has is taken from that one.
        /// </summary>
        public void Lerp(Material _start, Material _end, float _t)
        {
            foreach (string key in Keys(_start.colors.Keys, _end.colors.Keys))
            {
                bool inStart = _start.colors.TryGetValue(key, out Color a);
                bool inEnd = _end.colors.TryGetValue(key, out Color b);
                colors[key] = inStart && inEnd ? Color.Lerp(a, b, _t) : (inStart ? a : b);
            }
            foreach (string key in Keys(_start.floats.Keys, _end.floats.Keys))
            {
                bool inStart = _start.floats.TryGetValue(key, out float a);
                bool inEnd = _end.floats.TryGetValue(key, out float b);
                floats[key] = inStart && inEnd ? Mathf.Lerp(a, b, _t) : (inStart ? a : b);
            }
        }

        private static List<string> Keys(IEnumerable<string> _first, IEnumerable<string> _second)
        {
            List<string> keys = new List<string>(_first);
            foreach (string key in _second)
            {
                if (!keys.Contains(key)) { keys.Add(key); }
            }
            return keys;
        }
    }

    /// <summary>A shader by name only; Find gives the same object for the same name.</summary>
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shadersByName = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        public static Shader Find(string _name)
        {
            if (!shadersByName.TryGetValue(_name, out Shader shader))
            {
                shader = new Shader();
                shader.name = _name;
                shadersByName[_name] = shader;
            }
            return shader;
        }
    }
}
