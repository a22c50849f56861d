// Stand-in for the Unity engine's built-in components: rendering, animation, particles, sound, physics 2D,
// cameras and canvases. They keep their state and do nothing else (no renderer, no sound device, no physics).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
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
                // Unity gives null when no camera is tagged MainCamera, but once a scene is loaded
                // this stub makes one.
                var cam = Host.NewPlaceholder("Main Camera", null);
                cam.tag = "MainCamera";
                return _main = cam.GetComponent<Camera>();
            }
        }
        public float orthographicSize = 5;
        // A plain orthographic mapping: world units to screen pixels about the camera position.
        float Scale { get { return Screen.height / (2f * orthographicSize); } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            // Only the camera position is used, so rotation and perspective are ignored.
            return new Vector3((p.x - c.x) * Scale + Screen.width / 2f, (p.y - c.y) * Scale + Screen.height / 2f, p.z - c.z);
        }
    }
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
        public Camera worldCamera;
    }
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
    public sealed class CanvasRenderer : Component
    {
        Color _color = Color.white;
        public void SetAlpha(float a) { _color.a = a; }
    }
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera argument is ignored and the result is always true; Unity uses the camera
            // for non-overlay canvases.
            localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f));
            return true;
        }
    }

    // ------------------------------------------------------------------ animation
    public class AnimationClip : Object { public float length = 1f; }
    public class AnimationState
    {
        public string name; public float length = 1;
    }
    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        string _playing;
        float _endAt;
        public bool isPlaying { get { return _playing != null && Time.time < _endAt; } }
        public AnimationState this[string name]
        {
            get { AnimationState s; if (!_states.TryGetValue(name, out s)) _states[name] = s = new AnimationState { name = name }; return s; }
        }
        public bool Play() { return Play(clip != null ? clip.name : "default"); }
        /// <summary>
        /// Always true in this stub, even for an unknown name, where Unity returns false.
        /// </summary>
        public bool Play(string animation) { _playing = animation; _endAt = Time.time + this[animation].length; return true; }
        public void Stop() { _playing = null; }
        public void Rewind() { }
        public void Rewind(string name) { }
        public IEnumerator GetEnumerator() { return _states.Values.GetEnumerator(); }
    }
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, object> _params = new Dictionary<int, object>();
        public static int StringToHash(string name) { unchecked { int h = 0; foreach (var c in name) h = h * 31 + c; return h; } }
        public void SetTrigger(string name) { _params[StringToHash(name)] = true; }
        public void Update(float deltaTime) { }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
        public struct MainModule
        {
            readonly ParticleSystem _ps;
            internal MainModule(ParticleSystem ps) { _ps = ps; }
        }
        public struct MinMaxCurve
        {
            public float constant, constantMin, constantMax;
            public MinMaxCurve(float c) { constant = constantMin = constantMax = c; }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
        }
    }

    // ------------------------------------------------------------------ sound
    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }
    /// <summary>No sound device: a source keeps its state (Play sets isPlaying until the clip's length has passed).</summary>
    public sealed class AudioSource : Behaviour
    {
        float _startedAt = -1;
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public void Play() { _startedAt = Time.time; }
        public void Stop() { _startedAt = -1; }
        public void Pause() { }
    }

    // ------------------------------------------------------------------ physics 2D (no simulation)
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }
    public sealed class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
    public sealed class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
    }
    public sealed class Rigidbody2D : Component
    {
        public bool isKinematic;
    }
    public struct LayerMask
    {
        public int value;
        /// <summary>
        /// Always 0 in this stub; Unity returns the named layer's index, or -1 for an undefined
        /// name.
        /// </summary>
        public static int NameToLayer(string name) { return 0; }
        /// <summary>
        /// Gives -1 (every bit set) whatever the names, where Unity sets only the named layers'
        /// bits.
        /// </summary>
        public static int GetMask(params string[] names) { return -1; }
    }
    public class Mesh : Object { }
}
