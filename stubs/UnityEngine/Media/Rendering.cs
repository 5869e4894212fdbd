// Stand-in for the Unity engine: renderers, materials, shaders, textures, text meshes, fog and
// gizmos as plain state holders; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        /// <summary>The renderer's own copy of its shared material, made on first read as in Unity.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterial == null || !ReferenceEquals(sharedMaterial._owner, this))
                {
                    sharedMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    sharedMaterial._owner = this;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        /// <summary>A unit box at the transform, scaled by it.</summary>
        public Bounds bounds
        {
            // Unity encloses the rendered geometry instead, so these bounds match Unity's only for
            // a unit-sized shape.
            get { return new Bounds(transform.position, transform.lossyScale); }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Only two positions are held and there is no positionCount to change that, unlike Unity's
        /// LineRenderer.
        /// </summary>
        [NonSerialized] readonly Vector3[] _positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f;
    }

    public class Material : Object
    {
        static readonly int ColorId = Shader.PropertyToID("_Color");

        [NonSerialized] internal Renderer _owner;
        readonly Dictionary<int, float> _floats;
        readonly Dictionary<int, Color> _colors;
        public Shader shader;
        public int renderQueue = 2000;
        public Vector2 mainTextureOffset;

        public Material(Shader shader)
        {
            this.shader = shader;
            _floats = new Dictionary<int, float>();
            _colors = new Dictionary<int, Color>();
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            mainTextureOffset = source.mainTextureOffset;
            _floats = new Dictionary<int, float>(source._floats);
            _colors = new Dictionary<int, Color>(source._colors);
        }

        public Color color
        {
            get
            {
                Color c;
                return _colors.TryGetValue(ColorId, out c) ? c : Color.white;
            }
            set { _colors[ColorId] = value; }
        }

        public void SetColor(int nameID, Color value)
        {
            _colors[nameID] = value;
        }

        public void SetFloat(int nameID, float value)
        {
            _floats[nameID] = value;
        }

        public void SetFloat(string name, float value)
        {
            _floats[Shader.PropertyToID(name)] = value;
        }

        public float GetFloat(string name)
        {
            float f;
            return _floats.TryGetValue(Shader.PropertyToID(name), out f) ? f : 0f;
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        Shader()
        {
        }

        /// <summary>Every name finds a shader: the same one each time.</summary>
        public static Shader Find(string name)
        {
            // Unity's Shader.Find gives null for a name it does not know, whereas here every name
            // succeeds.
            Shader s;
            if (!_shaders.TryGetValue(name, out s))
                _shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!_ids.TryGetValue(name, out id))
                _ids[name] = id = _ids.Count + 1;
            return id;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    public sealed class Skybox : Behaviour
    {
        public Material material;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }
}
