// Stand-in for UnityEngine's renderers, meshes, materials, shaders, textures, sprites and text assets
// (Unity engine, not available here): they hold the values set on them and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGBAFloat = 20, DXT1 = 10, DXT5 = 12 }
    public enum SpriteMeshType { FullRect, Tight }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public Bounds bounds { get => m_Bounds ?? new Bounds(transform.position, Vector3.zero); set => m_Bounds = value; }
        Bounds? m_Bounds;
        public Bounds localBounds { get; set; }
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])(value ?? new Material[0]).Clone(); }
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                if (m_Materials[0] == null) m_Materials[0] = new Material(Shader.Find("Standard"));
                return m_Materials[0];
            }
            set => sharedMaterial = value;
        }
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
        MaterialPropertyBlock m_Block;
        public void SetPropertyBlock(MaterialPropertyBlock block) => m_Block = block;
        public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.Clear(); if (m_Block != null) dest.CopyFrom(m_Block); }
        public bool HasPropertyBlock() => m_Block != null && !m_Block.isEmpty;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
    }

    public class Mesh : Object
    {
        public Mesh() { name = ""; }
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount => vertices.Length;
        public Bounds bounds { get; set; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = default; return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals() { }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; normals = new Vector3[0]; colors = new Color[0]; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly List<string> s_Names = new List<string>();
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        Shader(string name) { this.name = name; }
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader(name);
            return s;
        }
        public static int PropertyToID(string name)
        {
            if (!s_Ids.TryGetValue(name, out int id)) { id = s_Names.Count + 1; s_Ids[name] = id; s_Names.Add(name); }
            return id;
        }
        internal static string IdToName(int id) => id > 0 && id <= s_Names.Count ? s_Names[id - 1] : "#" + id;
        public bool isSupported => true;
        public int renderQueue { get; set; } = 2000;
        public static void SetGlobalFloat(string name, float value) { }
        public static void SetGlobalColor(string name, Color value) { }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        HashSet<string> m_Keywords = new HashSet<string>();
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; renderQueue = source.renderQueue; }
        internal override Object ShallowCopy()
        {
            var m = (Material)base.ShallowCopy();
            m.m_Props = new Dictionary<string, object>(m_Props);
            m.m_Keywords = new HashSet<string>(m_Keywords);
            return m;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public bool enableInstancing { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetVector("_MainTex_ST_Offset"); set => SetVector("_MainTex_ST_Offset", value); }
        public Vector2 mainTextureScale { get => m_Props.ContainsKey("_MainTex_ST_Scale") ? (Vector2)GetVector("_MainTex_ST_Scale") : Vector2.one; set => SetVector("_MainTex_ST_Scale", value); }
        public string[] shaderKeywords { get => new List<string>(m_Keywords).ToArray(); set => m_Keywords = new HashSet<string>(value ?? new string[0]); }

        T Get<T>(string n, T def) => m_Props.TryGetValue(n, out var v) && v is T t ? t : def;
        public bool HasProperty(string n) => m_Props.ContainsKey(n) || n == "_Color" || n == "_MainTex";
        public bool HasProperty(int id) => HasProperty(Shader.IdToName(id));
        public void SetFloat(string n, float v) => m_Props[n] = v;
        public void SetFloat(int id, float v) => SetFloat(Shader.IdToName(id), v);
        public float GetFloat(string n) => Get(n, 0f);
        public float GetFloat(int id) => GetFloat(Shader.IdToName(id));
        public void SetInt(string n, int v) => m_Props[n] = (float)v;
        public void SetInt(int id, int v) => SetInt(Shader.IdToName(id), v);
        public int GetInt(string n) => (int)Get(n, 0f);
        public int GetInt(int id) => GetInt(Shader.IdToName(id));
        public void SetColor(string n, Color v) => m_Props[n] = v;
        public void SetColor(int id, Color v) => SetColor(Shader.IdToName(id), v);
        public Color GetColor(string n) => Get(n, n == "_Color" ? Color.white : default(Color));
        public Color GetColor(int id) => GetColor(Shader.IdToName(id));
        public void SetVector(string n, Vector4 v) => m_Props[n] = v;
        public void SetVector(int id, Vector4 v) => SetVector(Shader.IdToName(id), v);
        public Vector4 GetVector(string n) => Get(n, default(Vector4));
        public Vector4 GetVector(int id) => GetVector(Shader.IdToName(id));
        public void SetTexture(string n, Texture v) => m_Props[n] = v;
        public void SetTexture(int id, Texture v) => SetTexture(Shader.IdToName(id), v);
        public Texture GetTexture(string n) => Get<Texture>(n, null);
        public Texture GetTexture(int id) => GetTexture(Shader.IdToName(id));
        public void EnableKeyword(string k) => m_Keywords.Add(k);
        public void DisableKeyword(string k) => m_Keywords.Remove(k);
        public bool IsKeywordEnabled(string k) => m_Keywords.Contains(k);
        public void CopyPropertiesFromMaterial(Material m)
        {
            m_Props = new Dictionary<string, object>(m.m_Props);
            m_Keywords = new HashSet<string>(m.m_Keywords);
        }
        public void Lerp(Material a, Material b, float t) => color = Color.Lerp(a.color, b.color, t);
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public bool isEmpty => m_Props.Count == 0;
        public void Clear() => m_Props.Clear();
        internal void CopyFrom(MaterialPropertyBlock b) { foreach (var kv in b.m_Props) m_Props[kv.Key] = kv.Value; }
        T Get<T>(string n) => m_Props.TryGetValue(n, out var v) && v is T t ? t : default;
        public void SetFloat(string n, float v) => m_Props[n] = v;
        public void SetFloat(int id, float v) => SetFloat(Shader.IdToName(id), v);
        public float GetFloat(string n) => Get<float>(n);
        public float GetFloat(int id) => GetFloat(Shader.IdToName(id));
        public void SetColor(string n, Color v) => m_Props[n] = v;
        public void SetColor(int id, Color v) => SetColor(Shader.IdToName(id), v);
        public Color GetColor(string n) => Get<Color>(n);
        public Color GetColor(int id) => GetColor(Shader.IdToName(id));
        public void SetVector(string n, Vector4 v) => m_Props[n] = v;
        public void SetVector(int id, Vector4 v) => SetVector(Shader.IdToName(id), v);
        public void SetTexture(string n, Texture v) => m_Props[n] = v;
        public void SetTexture(int id, Texture v) => SetTexture(Shader.IdToName(id), v);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { this.format = format; }
        public TextureFormat format { get; } = TextureFormat.RGBA32;
        public static Texture2D whiteTexture => new Texture2D(4, 4);
        public static Texture2D blackTexture => new Texture2D(4, 4);
        Color[] Pixels => m_Pixels ??= new Color[Math.Max(0, width * height)];
        public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? Pixels[y * width + x] : Color.clear;
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])Pixels.Clone();
        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }
        public Color32[] GetPixels32() => Array.ConvertAll(Pixels, c => (Color32)c);
        public void SetPixels32(Color32[] colors) { m_Pixels = Array.ConvertAll(colors, c => (Color)c); }
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        public bool Resize(int w, int h) { width = w; height = h; m_Pixels = null; return true; }
        public void Reinitialize(int w, int h) => Resize(w, h);
        public void ReadPixels(Rect source, int destX, int destY) { }
        public bool LoadImage(byte[] data) => data != null;
        public byte[] EncodeToPNG() => new byte[0];
        public byte[] EncodeToJPG() => new byte[0];
        public byte[] EncodeToJPG(int quality) => new byte[0];
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; name = ""; }
        public int depth { get; set; }
        public bool enableRandomWrite { get; set; }
        public static RenderTexture active { get; set; }
        public bool Create() => true;
        public void Release() { }
        public bool IsCreated() => true;
        public static RenderTexture GetTemporary(int width, int height, int depth = 0) => new RenderTexture(width, height, depth);
        public static void ReleaseTemporary(RenderTexture t) { }
    }

    public class Sprite : Object
    {
        // Public constructor for the host: a placeholder sprite with a name.
        public Sprite(string name) : this(name, null, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f), 100f) { }
        Sprite(string name, Texture2D texture, Rect rect, Vector2 pivot, float ppu)
        {
            this.name = name ?? "";
            this.texture = texture;
            this.rect = rect;
            this.pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y);
            pixelsPerUnit = ppu;
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite("", texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite("", texture, rect, pivot, pixelsPerUnit);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) => new Sprite("", texture, rect, pivot, pixelsPerUnit);
        public Texture2D texture { get; }
        public Rect rect { get; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; }
        public float pixelsPerUnit { get; }
        public Vector4 border { get; set; }
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); name = ""; }
        public TextAsset(string name, string text) : this(text) { this.name = name; }
        public string text => System.Text.Encoding.UTF8.GetString(m_Bytes);
        public byte[] bytes => (byte[])m_Bytes.Clone();
        public long dataSize => m_Bytes.Length;
        public override string ToString() => text;
    }

    public class Font : Object
    {
        public Font() { name = ""; }
        public Font(string name) { this.name = name; }
    }

    public static class Graphics
    {
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    // Compute shaders run nothing here: buffers keep what is set on them.
    public class ComputeShader : Object
    {
        readonly List<string> m_Kernels = new List<string>();
        public int FindKernel(string name) { int i = m_Kernels.IndexOf(name); if (i < 0) { m_Kernels.Add(name); i = m_Kernels.Count - 1; } return i; }
        public bool HasKernel(string name) => true;
        public void SetInt(string name, int v) { }
        public void SetInt(int id, int v) { }
        public void SetFloat(string name, float v) { }
        public void SetVector(string name, Vector4 v) { }
        public void SetTexture(int kernel, string name, Texture t) { }
        public void SetTexture(int kernel, int id, Texture t) { }
        public void SetBuffer(int kernel, string name, ComputeBuffer b) { }
        public void SetBuffer(int kernel, int id, ComputeBuffer b) { }
        public void Dispatch(int kernel, int x, int y, int z) { }
    }
    public class ComputeBuffer : IDisposable
    {
        Array m_Data;
        public ComputeBuffer(int count, int stride) { this.count = count; this.stride = stride; }
        public int count { get; }
        public int stride { get; }
        public bool IsValid() => m_Data != null || count > 0;
        public void SetData(Array data) { m_Data = (Array)data.Clone(); }
        public void GetData(Array data) { if (m_Data != null) Array.Copy(m_Data, data, Math.Min(m_Data.Length, data.Length)); }
        public void Release() { m_Data = null; }
        public void Dispose() => Release();
    }

    public sealed class GUILayoutOption { internal GUILayoutOption() { } }
    // Immediate-mode GUI: OnGUI is never called by the stand-in, so these draw nothing.
    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) => new GUILayoutOption();
        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption();
        public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption();
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(string style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(string style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => false;
        public static void Space(float pixels) { }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
}
