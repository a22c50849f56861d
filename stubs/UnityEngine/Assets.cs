// Stand-in for the Unity engine's assets: Resources, AssetBundle, TextAsset, Sprite, Texture, AudioClip,
// Material, Font, JsonUtility. No art exists here: a load of a prefab, sprite, clip, texture or bundle gives a
// blank placeholder; TextAssets under Resources/ are read from the data files that ship with the game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string _text = "";
        byte[] _bytes;
        public TextAsset() { }
        public TextAsset(string text) { _text = text ?? ""; }
        internal TextAsset(byte[] bytes) { _bytes = bytes; _text = System.Text.Encoding.UTF8.GetString(bytes); }
        public string text { get { return _text; } }
        public byte[] bytes { get { return _bytes ?? System.Text.Encoding.UTF8.GetBytes(_text); } }
        public override string ToString() { return _text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object _asset;
        public Object asset { get { return _asset; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        static readonly string[] TextExt = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", "" };

        static Object LoadImpl(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object o;
            if (_cache.TryGetValue(key, out o) && o) return o;
            if (type == typeof(TextAsset))
            {
                var f = FindDataFile(path);
                if (f == null) return null;
                o = new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
            }
            else o = Host.BlankAsset(type == typeof(Object) ? typeof(GameObject) : type, Path.GetFileName(path));
            if (o is GameObject go) Host.AssetPaths[go] = path;
            _cache[key] = o;
            return o;
        }
        /// <summary>The data file shipped for a path under Resources/ (any of the text endings; folder names match without case).</summary>
        internal static string FindDataFile(string path)
        {
            var dir = Path.Combine(Application.contentRoot, "Resources");
            var parts = path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return null;
                var sub = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                if (sub == null) return null;
                dir = sub;
            }
            if (!Directory.Exists(dir) || parts.Length == 0) return null;
            var last = parts[parts.Length - 1];
            foreach (var ext in TextExt)
            {
                var hit = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileName(f), last + ext, StringComparison.OrdinalIgnoreCase));
                if (hit != null) return hit;
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)LoadImpl(path, typeof(T)); }
        public static Object Load(string path) { return LoadImpl(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance) { return LoadImpl(path, systemTypeInstance); }
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static Object[] LoadAll(string path) { return new Object[0]; }
        public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { _asset = LoadImpl(path, type) };
            r.Finish();
            return r;
        }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> _loaded = new List<AssetBundle>();
        readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        public bool isStreamedSceneAssetBundle;

        string _dataDir;

        /// <summary>
        /// No bundle files exist here: every bundle is a placeholder whose assets are blank, except its data
        /// files (TextAssets), read from Resources/&lt;the bundle's path&gt;/ where they ship.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            var rel = path.Replace('\\', '/');
            foreach (var mark in new[] { "/Arts/", "StreamingAssets/" })
            {
                int i = rel.LastIndexOf(mark, StringComparison.Ordinal);
                if (i >= 0) { rel = rel.Substring(i + mark.Length); break; }
            }
            if (rel.EndsWith(".unity3d")) rel = rel.Substring(0, rel.Length - 8);
            var b = new AssetBundle { name = Path.GetFileName(path), _dataDir = rel };
            _loaded.Add(b);
            return b;
        }
        public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path); }
        public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromFile("memory"); }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var r = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            r.Finish();
            return r;
        }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { _loaded.Clear(); }
        public static AssetBundle[] GetAllLoadedAssetBundles() { return _loaded.ToArray(); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(GameObject)); }
        public Object LoadAsset(string name, Type type)
        {
            string key = type.FullName + ":" + name;
            Object o;
            if (_assets.TryGetValue(key, out o) && o) return o;
            if (type == typeof(TextAsset))
            {
                var f = Resources.FindDataFile(_dataDir + "/" + name);
                o = f != null ? new TextAsset(File.ReadAllBytes(f)) { name = name } : new TextAsset("") { name = name };
            }
            else o = Host.BlankAsset(type, name);
            if (o is GameObject go) Host.AssetPaths[go] = _dataDir + "/" + name;
            _assets[key] = o;
            return o;
        }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            var r = new AssetBundleRequest { asset = LoadAsset<T>(name) };
            r.Finish();
            return r;
        }
        public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
        public string[] GetAllAssetNames() { return new string[0]; }
        public string[] GetAllScenePaths() { return new string[0]; }
        public bool Contains(string name) { return true; }
        public void Unload(bool unloadAllLoadedObjects) { _loaded.Remove(this); }
    }
    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
    public class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
        public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }
        public string[] GetAllAssetBundles() { return new string[0]; }
        public Hash128 GetAssetBundleHash(string assetBundleName) { return new Hash128(); }
    }
    public struct Hash128 { public override string ToString() { return "00000000000000000000000000000000"; } }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }
    public class Texture2D : Texture
    {
        Color32[] _pixels;
        public TextureFormat format;
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; _pixels = new Color32[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }
        public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }
        public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? (Color)_pixels[y * width + x] : Color.clear; }
        public void SetPixels(Color[] colors) { for (int i = 0; i < colors.Length && i < _pixels.Length; i++) _pixels[i] = colors[i]; }
        public void SetPixels32(Color32[] colors) { Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length)); }
        public Color[] GetPixels() { return _pixels.Select(p => (Color)p).ToArray(); }
        public Color32[] GetPixels32() { return (Color32[])_pixels.Clone(); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public bool Resize(int w, int h) { width = w; height = h; _pixels = new Color32[w * h]; return true; }
        /// <summary>Decoding images needs a codec this stand-in lacks: the texture keeps its size and blank pixels.</summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }
        public byte[] EncodeToPNG() { return new byte[0]; }
        public byte[] EncodeToJPG() { return new byte[0]; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Compress(bool highQuality) { }
    }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
    public enum RenderTextureReadWrite { Default, Linear, sRGB }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active;
        public void Release() { }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default)
        {
            return new RenderTexture(width, height, depthBuffer);
        }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }
    /// <summary>No renderer: blits draw nothing.</summary>
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
    public static class ImageConversion
    {
        public static byte[] EncodeToJPG(this Texture2D tex) { return tex.EncodeToJPG(); }
        public static byte[] EncodeToJPG(this Texture2D tex, int quality) { return tex.EncodeToJPG(); }
        public static byte[] EncodeToPNG(this Texture2D tex) { return tex.EncodeToPNG(); }
        public static bool LoadImage(this Texture2D tex, byte[] data) { return tex.LoadImage(data); }
    }

    public enum SpriteMeshType { FullRect, Tight }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D(2, 2);
        public Rect rect { get; private set; } = new Rect(0, 0, 2, 2);
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0)); } }
        public float pixelsPerUnit { get; private set; } = 100;
        public Vector4 border { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            var s = Create(texture, rect, pivot); s.pixelsPerUnit = pixelsPerUnit; return s;
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
        {
            return Create(texture, rect, pivot, pixelsPerUnit);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; }
        public void SetFloat(string name, float value) { _props[name] = value; }
        public void SetFloat(int id, float value) { _props[id.ToString()] = value; }
        public float GetFloat(string name) { object v; return _props.TryGetValue(name, out v) ? (float)v : 0f; }
        public void SetInt(string name, int value) { _props[name] = value; }
        public void SetColor(string name, Color value) { _props[name] = value; }
        public Color GetColor(string name) { object v; return _props.TryGetValue(name, out v) ? (Color)v : Color.white; }
        public void SetTexture(string name, Texture value) { _props[name] = value; }
        public void SetVector(string name, Vector4 value) { _props[name] = value; }
        public bool HasProperty(string name) { return true; }
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }
    public class Font : Object
    {
        public int fontSize = 14;
        public Material material;
        public Font() { }
        public Font(string name) { this.name = name; }
        public static Font CreateDynamicFontFromOSFont(string name, int size) { return new Font(name); }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj, prettyPrint ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None,
                new Newtonsoft.Json.JsonSerializerSettings { ContractResolver = new FieldsResolver() });
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject(json, type, new Newtonsoft.Json.JsonSerializerSettings { ContractResolver = new FieldsResolver() });
        }
        public static void FromJsonOverwrite(string json, object target)
        {
            Newtonsoft.Json.JsonConvert.PopulateObject(json, target, new Newtonsoft.Json.JsonSerializerSettings { ContractResolver = new FieldsResolver() });
        }
        // Unity serializes public fields and [SerializeField] private fields, not properties.
        class FieldsResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                    .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), false)).Cast<System.Reflection.MemberInfo>().ToList();
            }
            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, Newtonsoft.Json.MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();
        public int spriteCount { get { return _sprites.Count; } }
        public Sprite GetSprite(string name)
        {
            Sprite s;
            if (!_sprites.TryGetValue(name, out s)) _sprites[name] = s = (Sprite)Host.BlankAsset(typeof(Sprite), name);
            return s;
        }
        public int GetSprites(Sprite[] sprites) { return 0; }
    }
}
