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
        public override string ToString() { return _text; }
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
        /// <summary>MoonSharp's script loader calls this by reflection when it finds the engine.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Finishes at once and frees nothing, while Unity unloads unused assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> _loaded = new List<AssetBundle>();
        readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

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
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { _loaded.Clear(); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            string key = type.FullName + ":" + name;
            Object o;
            if (_assets.TryGetValue(key, out o) && o) return o;
            if (type == typeof(TextAsset))
            {
                var f = Resources.FindDataFile(_dataDir + "/" + name);
                // A missing data file gives an empty TextAsset in this stub, where Unity's
                // LoadAsset gives null for a name the bundle lacks.
                o = f != null ? new TextAsset(File.ReadAllBytes(f)) { name = name } : new TextAsset("") { name = name };
            }
            else o = Host.BlankAsset(type, name);
            if (o is GameObject go) Host.AssetPaths[go] = _dataDir + "/" + name;
            _assets[key] = o;
            return o;
        }
        /// <summary>
        /// Only drops the bundle from the list; Unity, when passed true, also destroys the objects
        /// loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { _loaded.Remove(this); }
    }

    public class AssetBundleManifest : Object
    {
        /// <summary>
        /// Always empty in this stub; Unity lists the dependencies recorded in the manifest.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }
    public class Texture2D : Texture
    {
        Color32[] _pixels;
        public TextureFormat format;
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; _pixels = new Color32[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = c; }
        public void Apply() { }
        /// <summary>Decoding images needs a codec this stand-in lacks: the texture keeps its size and blank pixels.</summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        /// <summary>
        /// Gives no bytes in this stub, where Unity returns the PNG-encoded image.
        /// </summary>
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
    }
    public static class ImageConversion
    {
        public static byte[] EncodeToJPG(this Texture2D tex) { return tex.EncodeToJPG(); }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D(2, 2);
        public Rect rect { get; private set; } = new Rect(0, 0, 2, 2);
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Never null in this stub, unlike Unity, which gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Shader shader;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only the shader and color, where Unity copies all of the source material's
        /// properties.
        /// </summary>
        public Material(Material source) { shader = source.shader; color = source.color; }
        public void SetFloat(string name, float value) { _props[name] = value; }
    }
    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj, prettyPrint ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None,
                new Newtonsoft.Json.JsonSerializerSettings { ContractResolver = new FieldsResolver() });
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
        public Sprite GetSprite(string name)
        {
            Sprite s;
            // Unity gives null for a name the atlas lacks and a new clone on each call; this stub
            // makes a blank sprite and returns that same one every time.
            if (!_sprites.TryGetValue(name, out s)) _sprites[name] = s = (Sprite)Host.BlankAsset(typeof(Sprite), name);
            return s;
        }
    }
}
