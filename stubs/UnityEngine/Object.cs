// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain object model with Unity's lifecycle semantics, driven by UnityEngine.StandIn.Host. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{

    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        internal bool _destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() { return _id; }
        public override int GetHashCode() { return _id; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && _destroyed); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) Host.Schedule(t, () => Host.QueueDestroy(obj));
            else Host.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go._dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent, false); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var o = (T)Host.Clone(original, null, false);
            var tr = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (tr != null) { tr.position = position; tr.rotation = rotation; }
            return o;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in Host.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go._components) if (type.IsInstanceOfType(c) && !c._destroyed) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _dontDestroy;
        internal bool _isAsset;        // a prefab/asset: not in a scene, no messages
        internal bool _placeholder;    // stands for missing art: Find/GetComponent answer with new parts
        internal bool _laidOut;        // a placeholder whose children are all there: Find under it makes up none
        internal Transform _transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }
        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            _isAsset = asset;
            _transform = rect ? new RectTransform() : new Transform();
            AttachNew(_transform);
            if (!asset) Host.RegisterRoot(this);
        }

        internal void AttachNew(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (_isAsset || _destroyed) return false;
                for (var t = _transform; t != null; t = t.parent) if (!t.gameObject._activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var before = Host.ActiveTree(this);
            _activeSelf = value;
            Host.ActivationChanged(this, before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Host.AddComponent(this, type); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        /// <summary>
        /// On a placeholder, a missing component type is added and returned, unlike Unity, which
        /// returns null. An abstract type is first passed to Host.Concrete. If that gives null or
        /// another abstract type, the result is still null.
        /// </summary>
        public Component GetComponent(Type type)
        {
            foreach (var c in _components) if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            if (_placeholder && typeof(Component).IsAssignableFrom(type) && !_destroyed)
            {
                if (type.IsAbstract) type = Host.Concrete(this, type);
                if (type != null && !type.IsAbstract) return AddComponent(type);
            }
            return null;
        }
        public T[] GetComponents<T>() { return _components.Where(c => !c._destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var r = GetComponentsInChildren<T>(includeInactive);
            if (r.Length > 0) return r[0];
            // On a placeholder with no match anywhere in the hierarchy, this falls back to
            // GetComponent<T>, which can create the component on this object. Unity would return
            // null.
            return _placeholder ? GetComponent<T>() : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        internal object[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<object>();
            Collect(_transform, type, includeInactive, list);
            return list.ToArray();
        }
        static void Collect(Transform t, Type type, bool includeInactive, List<object> list)
        {
            var go = t.gameObject;
            if (!includeInactive && !go._activeSelf) return;
            foreach (var c in go._components) if (!c._destroyed && type.IsInstanceOfType(c)) list.Add(c);
            foreach (var ch in t._children.ToArray()) Collect(ch, type, includeInactive, list);
        }
        /// <summary>
        /// Inactive GameObjects are not skipped here. The walk returns the first live component of
        /// type T on this object or any ancestor. Unity's parameterless GetComponentInParent
        /// returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t.parent)
                foreach (var c in t.gameObject._components) if (!c._destroyed && c is T tc) return tc;
            return default(T);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null); }
        public void BroadcastMessage(string methodName, object value)
        {
            foreach (var c in GetComponentsInChildren<MonoBehaviour>(true)) Host.Call(c, methodName, value);
        }

        public static GameObject Find(string name) { return Host.FindInScene(name); }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject?._transform; } }
        public override string name { get { return _gameObject != null ? _gameObject.name : base.name; } set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public bool CompareTag(string t) { return _gameObject.tag == t; }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
        public void BroadcastMessage(string methodName) { _gameObject.BroadcastMessage(methodName); }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_gameObject != null && _gameObject.activeInHierarchy && this is MonoBehaviour mb && mb._awoken)
                    Host.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var r = Host.Call(this, methodName, value) as IEnumerator;
            return r == null ? null : StartCoroutine(r);
        }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutine(this, routine); }
        public void StopCoroutine(string methodName) { Host.StopCoroutine(this, methodName); }
        public void StopAllCoroutines() { Host.StopAllCoroutines(this); }
        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Host.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }
}
