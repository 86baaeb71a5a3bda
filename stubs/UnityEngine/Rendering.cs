// Stand-in for UnityEngine's renderers, meshes, materials, shaders, textures, sprites, text assets, compute
// shaders and immediate-mode GUI (Unity engine, not available here): they hold the values set on them and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Renderer : Component
{
    Material[] m_Materials = new Material[0];
    public Bounds bounds { get; set; }
    public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
    public Material material
    {
        get
        {
            if (m_Materials.Length == 0) m_Materials = new Material[1];
            // Gives back the shared material itself, so a change reaches every renderer using it;
            // Unity gives each renderer its own copy on first access.
            return m_Materials[0] ??= new Material(Shader.Find("Standard"));
        }
        set => sharedMaterial = value;
    }
}
public class MeshRenderer : Renderer { }
public class MeshFilter : Component
{
    public Mesh sharedMesh { get; set; }
    public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
}
public class Mesh : Object
{
}

public class Shader : Object
{
    static readonly List<string> s_Names = new List<string>();
    static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
    Shader(string name) { this.name = name; }
    public static Shader Find(string name)
    {
        if (name == null) return null;
        // Any name, known or not, gets a shader here and a later call returns the same one; Unity
        // returns null for a shader it cannot find.
        if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader(name);
        return s;
    }
    public static int PropertyToID(string name)
    {
        int i = s_Names.IndexOf(name);
        if (i < 0) { s_Names.Add(name); i = s_Names.Count - 1; }
        return i + 1;
    }
    internal static string IdToName(int id) => id > 0 && id <= s_Names.Count ? s_Names[id - 1] : "#" + id;
}

// Shader properties by name (an id from Shader.PropertyToID maps back to its name).
public class Material : Object
{
    Dictionary<string, object> m_Props = new Dictionary<string, object>();
    public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
    public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; }
    internal override Object ShallowCopy()
    {
        var m = (Material)base.ShallowCopy();
        m.CopyPropertiesFromMaterial(this);
        return m;
    }
    public Shader shader { get; set; }
    public bool enableInstancing { get; set; }
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

    T Get<T>(string n, T def) => m_Props.TryGetValue(n, out var v) && v is T t ? t : def;
    public void SetFloat(string n, float v) => m_Props[n] = v;
    public void SetColor(string n, Color v) => m_Props[n] = v;
    public Color GetColor(string n) => Get(n, n == "_Color" ? Color.white : default(Color));
    public void CopyPropertiesFromMaterial(Material m)
    {
        m_Props = new Dictionary<string, object>(m.m_Props);
    }
}

public sealed class MaterialPropertyBlock
{
    readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
    public void SetColor(string n, Color v) => m_Props[n] = v;
    public void SetColor(int id, Color v) => SetColor(Shader.IdToName(id), v);
}

public class Texture : Object
{
    public virtual int width { get; set; }
    public virtual int height { get; set; }
}
public class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
    public void Apply() { }
    // A PNG of the texture's size; nothing is drawn here, so every pixel is clear.
    public byte[] EncodeToPNG()
    {
        var png = new System.IO.MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        var header = new byte[13];
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
        header[8] = 8; // 8 bits a channel, RGBA
        header[9] = 6;
        PngChunk(png, "IHDR", header);
        var pixels = new System.IO.MemoryStream();
        using (var z = new System.IO.Compression.ZLibStream(pixels, System.IO.Compression.CompressionLevel.Fastest, true))
        {
            var row = new byte[1 + width * 4];
            for (int y = 0; y < height; y++) z.Write(row);
        }
        PngChunk(png, "IDAT", pixels.ToArray());
        PngChunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }
    static void PngChunk(System.IO.Stream png, string type, byte[] data)
    {
        var word = new byte[4];
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(word, data.Length);
        png.Write(word);
        byte[] typed = new byte[4 + data.Length];
        System.Text.Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
        data.CopyTo(typed, 4);
        png.Write(typed);
        uint crc = 0xFFFFFFFF;
        foreach (byte b in typed)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
        }
        System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(word, ~crc);
        png.Write(word);
    }
    // Takes the size a PNG's header gives; the pixels are not kept.
    public bool LoadImage(byte[] data)
    {
        if (data == null || data.Length < 24) return false;
        // Reads the size at the PNG header offsets without checking the signature, so JPG or other
        // bytes give arbitrary sizes and still return true; Unity decodes PNG and JPG and returns
        // false for data it cannot read.
        width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
        height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
        return true;
    }
}
public class RenderTexture : Texture
{
    public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    public bool enableRandomWrite { get; set; }
}

public class Sprite : Object
{
    // Public constructor for the host: a placeholder sprite of 100x100 pixels.
    public Sprite(string name) : this(name, null, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f), 100f) { }
    Sprite(string name, Texture2D texture, Rect rect, Vector2 pivot, float ppu)
    {
        this.name = name ?? "";
        this.texture = texture;
        this.rect = rect;
        this.pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y);
        pixelsPerUnit = ppu;
    }
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite("", texture, rect, pivot, pixelsPerUnit);
    public Texture2D texture { get; }
    public Rect rect { get; }
    public Vector2 pivot { get; }
    public float pixelsPerUnit { get; }
    public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f),
        new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));
}

public class TextAsset : Object
{
    public TextAsset() : this("") { }
    public TextAsset(string text) { this.text = text ?? ""; }
    public string text { get; }
    public override string ToString() => text;
}

public static class Graphics
{
    public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties) { }
}

// Compute shaders run nothing here: a buffer gives back what was set on it (zeros otherwise). A shader
// holds the buffers bound to it, so the host can put there what the kernel would have written (GetBuffer).
public class ComputeShader : Object
{
    readonly List<string> m_Kernels = new List<string>();
    readonly Dictionary<string, ComputeBuffer> m_Buffers = new Dictionary<string, ComputeBuffer>();
    public ComputeBuffer GetBuffer(int kernel, string name) => m_Buffers.TryGetValue(kernel + "/" + name, out var b) ? b : null;
    /// <summary>
    /// An unknown name is added as a new kernel and gets the next index, so this never fails; Unity
    /// throws when the kernel is not in the shader.
    /// </summary>
    public int FindKernel(string name) { int i = m_Kernels.IndexOf(name); if (i < 0) { m_Kernels.Add(name); i = m_Kernels.Count - 1; } return i; }
    public void SetInt(string name, int v) { }
    public void SetTexture(int kernel, string name, Texture t) { }
    public void SetBuffer(int kernel, string name, ComputeBuffer b) => m_Buffers[kernel + "/" + name] = b;
    public void Dispatch(int kernel, int x, int y, int z) { }
}
public class ComputeBuffer
{
    Array m_Data;
    public ComputeBuffer(int count, int stride) { this.count = count; this.stride = stride; }
    public int count { get; }
    public int stride { get; }
    public void SetData(Array data) => m_Data = (Array)data.Clone();
    public void GetData(Array data) { if (m_Data != null) Array.Copy(m_Data, data, Math.Min(m_Data.Length, data.Length)); }
    public void Release() => m_Data = null;
}

// Immediate-mode GUI: OnGUI is never called by the stand-in, so these draw nothing.
public sealed class GUILayoutOption { internal GUILayoutOption() { } }
public static class GUILayout
{
    public static GUILayoutOption Width(float w) => new GUILayoutOption();
    public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption();
    public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption();
    public static void BeginHorizontal(string style, params GUILayoutOption[] options) { }
    public static void EndHorizontal() { }
    public static void BeginVertical(params GUILayoutOption[] options) { }
    public static void EndVertical() { }
    public static void Label(string text, params GUILayoutOption[] options) { }
}

public interface ISerializationCallbackReceiver
{
    void OnBeforeSerialize();
    void OnAfterDeserialize();
}
