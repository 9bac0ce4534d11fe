// Stand-in for the Unity engine (not Unity's code): written from the game's calls. Nothing is drawn;
// these types keep what is set on them.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Material : Object
    {
        public Shader shader;
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        private Material() { }
        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            _colors = new Dictionary<string, Color>(source._colors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string name, Color value) { _colors[name] = value; }
        public Color GetColor(string name) { Color c; _colors.TryGetValue(name, out c); return c; }
        /// <summary>
        /// The value is dropped here, unlike Unity, which stores it on the material for `GetFloat`
        /// and the shader.
        /// </summary>
        public void SetFloat(string name, float value) { }
    }

    public sealed class MaterialPropertyBlock
    {
        public void SetFloat(string name, float value) { }
    }

    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private Vector2[] _uv = new Vector2[0];
        private Color[] _colors = new Color[0];
        private int[] _triangles = new int[0];

        public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])_uv.Clone(); } set { _uv = (Vector2[])value.Clone(); } }
        public Color[] colors { get { return (Color[])_colors.Clone(); } set { _colors = (Color[])value.Clone(); } }
        public Color32[] colors32
        {
            get { return Array.ConvertAll(_colors, c => new Color32(Texture2D.ToByte(c.r), Texture2D.ToByte(c.g), Texture2D.ToByte(c.b), Texture2D.ToByte(c.a))); }
            set { _colors = Array.ConvertAll(value, c => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f)); }
        }
        /// <summary>
        /// Assigning triangles leaves `bounds` unchanged here, unlike Unity, which recalculates
        /// them, so only `RecalculateBounds` updates them.
        /// </summary>
        public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
        public int vertexCount { get { return _vertices.Length; } }
        public Bounds bounds { get; set; }

        public void Clear()
        {
            _vertices = new Vector3[0]; _uv = new Vector2[0]; _colors = new Color[0]; _triangles = new int[0];
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 lo = _vertices[0], hi = _vertices[0];
            foreach (var v in _vertices)
            {
                lo = new Vector3(Mathf.Min(lo.x, v.x), Mathf.Min(lo.y, v.y), Mathf.Min(lo.z, v.z));
                hi = new Vector3(Mathf.Max(hi.x, v.x), Mathf.Max(hi.y, v.y), Mathf.Max(hi.z, v.z));
            }
            bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }

        /// <summary>
        /// Normals are not computed here, unlike Unity, and this mesh keeps no normals at all.
        /// </summary>
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true, receiveShadows = true;
        [SerializeField] private Material[] _materials = new Material[0];
        [NonSerialized] private bool _instanced;

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = (Material[])value.Clone(); _instanced = false; }
        }

        // Reading material(s) gives this renderer its own copies, as the engine does.
        public Material material { get { return materials[0]; } }

        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    if (_materials.Length == 0) _materials = new[] { new Material((Shader)null) { name = "Default-Material" } };
                    for (int i = 0; i < _materials.Length; i++)
                        if (_materials[i] != null) _materials[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
                    _instanced = true;
                }
                return (Material[])_materials.Clone();
            }
        }

        // World box of the mesh (a unit cube when there is no mesh).
        public Bounds bounds
        {
            get
            {
                var mf = GetComponent<MeshFilter>();
                if (mf != null && mf.mesh != null)
                {
                    var b = mf.mesh.bounds;
                    return Collider.BoxBounds(transform, b.center, b.size);
                }
                return Collider.BoxBounds(transform, Vector3.zero, Vector3.one);
            }
        }

        /// <summary>
        /// Both calls ignore the block here, unlike Unity, where `SetPropertyBlock` applies its
        /// values to this renderer and `GetPropertyBlock` copies them into `dest`.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties) { }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] _pixels;

        private Texture2D() : this(4, 4) { }

        public Texture2D(int width, int height)
        {
            this.width = width = Math.Max(1, width);
            this.height = height = Math.Max(1, height);
            _pixels = new Color[width * height];
        }

        // Rows are stored bottom-up, as in the engine; a JPEG is written top-down.
        public byte[] EncodeToJPG(int quality = 75)
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = _pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 4;
                    data[i] = ToByte(c.r); data[i + 1] = ToByte(c.g); data[i + 2] = ToByte(c.b); data[i + 3] = ToByte(c.a);
                }
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(data, width, height, ColorComponents.RedGreenBlueAlpha, stream, quality);
                return stream.ToArray();
            }
        }

        internal static byte ToByte(float v) { return (byte)Math.Max(0.0, Math.Min(255.0, Math.Round(v * 255.0))); }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f;
        [SerializeField] private float _aspect = -1f;

        // First enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.AllGameObjects)
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                        foreach (var c in go.GetComponents<Camera>())
                            if (c.enabled) return c;
                return null;
            }
        }

        public float aspect
        {
            get { return _aspect > 0f ? _aspect : Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
            set { _aspect = value; }
        }

        private float TanHalfFov { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float t = TanHalfFov, z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3((l.x / (z * t * aspect) * 0.5f + 0.5f) * Screen.width, (l.y / (z * t) * 0.5f + 0.5f) * Screen.height, l.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float t = TanHalfFov;
            Vector3 d = transform.rotation * new Vector3((position.x * 2f - 1f) * t * aspect, (position.y * 2f - 1f) * t, 1f);
            return new Ray(transform.position + d * nearClipPlane, d);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Both bodies are empty here, unlike Unity, where `Stop` ends emission and `Simulate`
        /// advances the particles by `t` seconds.
        /// </summary>
        public void Stop() { }
        public void Simulate(float t, bool withChildren = true, bool restart = true) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class GL
    {
        /// <summary>
        /// Nothing is sent here, unlike Unity, which passes the event ID to a native rendering
        /// plugin's callback.
        /// </summary>
        public static void IssuePluginEvent(int eventID) { }
    }
}
