// Stand-in for the Unity engine's built-in components: rendering, animation, particles, sound, physics 2D,
// cameras and canvases. They keep their state and do nothing else (no renderer, no sound device, no physics).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material((Shader)null);
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials = new Material[0];
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
    }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size;
    }
    public sealed class MeshRenderer : Renderer { }
    public sealed class LineRenderer : Renderer
    {
        readonly List<Vector3> _points = new List<Vector3>();
        public int positionCount { get { return _points.Count; } set { while (_points.Count < value) _points.Add(Vector3.zero); while (_points.Count > value) _points.RemoveAt(_points.Count - 1); } }
        public float startWidth, endWidth, widthMultiplier = 1;
        public Color startColor, endColor;
        public bool useWorldSpace = true;
        public void SetPosition(int index, Vector3 p) { _points[index] = p; }
        public Vector3 GetPosition(int index) { return _points[index]; }
        public void SetVertexCount(int n) { positionCount = n; }
        public void SetPositions(Vector3[] ps) { _points.Clear(); _points.AddRange(ps); }
    }
    public sealed class TrailRenderer : Renderer { public float time; public void Clear() { } }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public sealed class Camera : Behaviour
    {
        static Camera _main;
        public static Camera main
        {
            get
            {
                if (_main != null && _main.gameObject.activeInHierarchy) return _main;
                foreach (var go in Host.Roots) { var c = go.GetComponentInChildren<Camera>(); if (c != null && c.CompareTag("MainCamera")) return _main = c; }
                if (!Host.SceneLoaded) return null;
                var cam = Host.NewPlaceholder("Main Camera", null);
                cam.tag = "MainCamera";
                return _main = cam.GetComponent<Camera>();
            }
        }
        public static Camera current { get { return main; } }
        public float orthographicSize = 5, fieldOfView = 60, depth, nearClipPlane = 0.3f, farClipPlane = 1000, aspect = 16f / 9f;
        public bool orthographic = true;
        public int cullingMask = -1;
        public Color backgroundColor;
        public CameraClearFlags clearFlags;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        // A plain orthographic mapping: world units to screen pixels about the camera position.
        float Scale { get { return Screen.height / (2f * orthographicSize); } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * Scale + Screen.width / 2f, (p.y - c.y) * Scale + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / Scale + c.x, (p.y - Screen.height / 2f) / Scale + c.y, p.z + c.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
        public void Render() { }
    }
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum AdditionalCanvasShaderChannels { None = 0, TexCoord1 = 1, TexCoord2 = 2, TexCoord3 = 4, Normal = 8, Tangent = 16 }
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public RenderMode renderMode;
        public Camera worldCamera;
        public float scaleFactor = 1;
        public float planeDistance = 100;
        public bool pixelPerfect;
        public AdditionalCanvasShaderChannels additionalShaderChannels;
        public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
        public Canvas rootCanvas { get { Canvas c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.gameObject.GetComponents<Canvas>(); if (p.Length > 0) c = p[0]; } return c; } }
        public static void ForceUpdateCanvases() { }
    }
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
    public sealed class CanvasRenderer : Component
    {
        Color _color = Color.white;
        public void SetColor(Color c) { _color = c; }
        public Color GetColor() { return _color; }
        public void SetAlpha(float a) { _color.a = a; }
        public float GetAlpha() { return _color.a; }
        public bool cull;
    }
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f));
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 lp; ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out lp);
            return rect.rect.Contains(lp);
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : new Vector2(worldPoint.x + Screen.width / 2f, worldPoint.y + Screen.height / 2f);
        }
    }

    // ------------------------------------------------------------------ animation
    public class AnimationClip : Object { public float length = 1f; public bool legacy; public WrapMode wrapMode; public float frameRate = 30; }
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public class AnimationState
    {
        public string name; public float speed = 1, time, normalizedTime, length = 1, weight; public bool enabled; public WrapMode wrapMode; public AnimationClip clip;
    }
    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        string _playing;
        float _endAt;
        public bool isPlaying { get { return _playing != null && Time.time < _endAt; } }
        public AnimationState this[string name]
        {
            get { AnimationState s; if (!_states.TryGetValue(name, out s)) _states[name] = s = new AnimationState { name = name }; return s; }
        }
        public bool Play() { return Play(clip != null ? clip.name : "default"); }
        public bool Play(string animation) { _playing = animation; _endAt = Time.time + this[animation].length; return true; }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
        public void Stop() { _playing = null; }
        public void Stop(string name) { if (_playing == name) _playing = null; }
        public void Rewind() { }
        public void Rewind(string name) { }
        public void Sample() { }
        public bool IsPlaying(string name) { return _playing == name && isPlaying; }
        public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
        public AnimationClip GetClip(string name) { return this[name].clip; }
        public int GetClipCount() { return _states.Count; }
        public IEnumerator GetEnumerator() { return _states.Values.GetEnumerator(); }
    }

    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
    public struct AnimatorStateInfo
    {
        internal int _hash; internal float _norm;
        public bool IsName(string name) { return Animator.StringToHash(name) == _hash; }
        public float normalizedTime { get { return _norm; } }
        public float length { get { return 1f; } }
        public int shortNameHash { get { return _hash; } }
        public int fullPathHash { get { return _hash; } }
        public bool loop { get { return false; } }
    }
    public struct AnimatorClipInfo { public AnimationClip clip; public float weight; }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, object> _params = new Dictionary<int, object>();
        int _state; float _stateStart;
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;
        public bool isInitialized { get { return true; } }
        public static int StringToHash(string name) { unchecked { int h = 0; foreach (var c in name) h = h * 31 + c; return h; } }
        public void SetBool(string name, bool v) { _params[StringToHash(name)] = v; }
        public void SetBool(int id, bool v) { _params[id] = v; }
        public bool GetBool(string name) { object v; return _params.TryGetValue(StringToHash(name), out v) && (bool)v; }
        public bool GetBool(int id) { object v; return _params.TryGetValue(id, out v) && (bool)v; }
        public void SetInteger(string name, int v) { _params[StringToHash(name)] = v; }
        public void SetInteger(int id, int v) { _params[id] = v; }
        public int GetInteger(string name) { object v; return _params.TryGetValue(StringToHash(name), out v) ? (int)v : 0; }
        public void SetFloat(string name, float v) { _params[StringToHash(name)] = v; }
        public void SetFloat(int id, float v) { _params[id] = v; }
        public float GetFloat(string name) { object v; return _params.TryGetValue(StringToHash(name), out v) ? (float)v : 0f; }
        public void SetTrigger(string name) { _params[StringToHash(name)] = true; }
        public void SetTrigger(int id) { _params[id] = true; }
        public void ResetTrigger(string name) { _params.Remove(StringToHash(name)); }
        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0); }
        public void Play(string stateName, int layer) { Play(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int hash, int layer, float normalizedTime) { _state = hash; _stateStart = Time.time - normalizedTime; }
        public void CrossFade(string stateName, float t) { Play(stateName); }
        public void Rebind() { }
        public void Update(float deltaTime) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { _hash = _state, _norm = Time.time - _stateStart };
        }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) { return new AnimatorClipInfo[0]; }
    }

    public sealed class ParticleSystem : Component
    {
        bool _playing;
        public bool isPlaying { get { return _playing; } }
        public bool isStopped { get { return !_playing; } }
        public bool isPaused { get { return false; } }
        public float duration = 1f;
        public bool loop;
        public float startDelay, startLifetime = 1, startSpeed = 1, startSize = 1, playbackSpeed = 1;
        public Color startColor = Color.white;
        public int particleCount { get { return 0; } }
        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(); } }
        public void Play() { _playing = true; }
        public void Play(bool withChildren) { _playing = true; }
        public void Stop() { _playing = false; }
        public void Stop(bool withChildren) { _playing = false; }
        public void Pause() { }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Emit(int count) { }
        public bool IsAlive() { return _playing; }
        public bool IsAlive(bool withChildren) { return _playing; }
        public struct MainModule
        {
            readonly ParticleSystem _ps;
            internal MainModule(ParticleSystem ps) { _ps = ps; }
            public float duration { get { return _ps.duration; } set { _ps.duration = value; } }
            public bool loop { get { return _ps.loop; } set { _ps.loop = value; } }
            public MinMaxCurve startDelay { get { return new MinMaxCurve(_ps.startDelay); } set { _ps.startDelay = value.constant; } }
            public MinMaxCurve startLifetime { get { return new MinMaxCurve(_ps.startLifetime); } set { _ps.startLifetime = value.constant; } }
            public MinMaxCurve startSpeed { get { return new MinMaxCurve(_ps.startSpeed); } set { _ps.startSpeed = value.constant; } }
            public MinMaxCurve startSize { get { return new MinMaxCurve(_ps.startSize); } set { _ps.startSize = value.constant; } }
            public MinMaxGradient startColor { get { return new MinMaxGradient(_ps.startColor); } set { _ps.startColor = value.color; } }
            public float simulationSpeed { get { return _ps.playbackSpeed; } set { _ps.playbackSpeed = value; } }
            public ParticleSystemScalingMode scalingMode { get; set; }
        }
        public struct EmissionModule { public bool enabled { get; set; } public MinMaxCurve rateOverTime { get; set; } }
        public struct MinMaxCurve
        {
            public float constant, constantMin, constantMax;
            public MinMaxCurve(float c) { constant = constantMin = constantMax = c; }
            public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
        }
    }
    public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }

    // ------------------------------------------------------------------ sound
    public sealed class AudioClip : Object
    {
        public float length = 1f;
        public int samples = 44100, channels = 2, frequency = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / Math.Max(1, frequency) };
        }
        public bool SetData(float[] data, int offset) { return true; }
        public bool GetData(float[] data, int offset) { return true; }
    }
    /// <summary>No sound device: a source keeps its state (Play sets isPlaying until the clip's length has passed).</summary>
    public sealed class AudioSource : Behaviour
    {
        float _startedAt = -1; bool _paused;
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true, ignoreListenerPause, bypassEffects;
        public float volume = 1, pitch = 1, time, spatialBlend, panStereo;
        public int priority = 128;
        public bool isPlaying
        {
            get
            {
                if (_startedAt < 0 || _paused) return false;
                if (loop) return true;
                return clip == null || Time.time - _startedAt < clip.length;
            }
        }
        public void Play() { _startedAt = Time.time; _paused = false; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { _startedAt = -1; }
        public void Pause() { _paused = true; }
        public void UnPause() { _paused = false; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 p, float volume) { }
    }
    public sealed class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }

    // ------------------------------------------------------------------ physics 2D (no simulation)
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
        public bool OverlapPoint(Vector2 point) { return false; }
    }
    public sealed class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
    public sealed class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        public int pathCount = 1;
        public void SetPath(int index, Vector2[] p) { points = p; }
        public Vector2[] GetPath(int index) { return points; }
    }
    public sealed class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity; public float angularVelocity, gravityScale = 1, mass = 1, drag; public bool isKinematic, simulated = true;
        public RigidbodyType2D bodyType;
        public void AddForce(Vector2 f) { }
        public void MovePosition(Vector2 p) { transform.position = p; }
        public void MoveRotation(float a) { }
    }
    public class Collision2D { public Collider2D collider; public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } } public Transform transform { get { return collider != null ? collider.transform : null; } } }
    public struct RaycastHit2D
    {
        public Collider2D collider; public Vector2 point; public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return new RaycastHit2D(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int mask) { return new RaycastHit2D(); }
        public static Collider2D OverlapPoint(Vector2 point) { return null; }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return new Collider2D[0]; }
        public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
    }
    public struct LayerMask
    {
        public int value;
        public static int NameToLayer(string name) { return 0; }
        public static string LayerToName(int layer) { return "Default"; }
        public static int GetMask(params string[] names) { return -1; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }
    public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; public int[] triangles = new int[0]; public Color[] colors = new Color[0]; public Vector2[] uv = new Vector2[0]; public void Clear() { } public void RecalculateBounds() { } }
    public sealed class MeshFilter : Component { public Mesh mesh = new Mesh(); public Mesh sharedMesh { get { return mesh; } set { mesh = value; } } }
}
