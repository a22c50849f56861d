// Stand-in for the Unity engine's player loop: frames, messages (Awake/Start/Update/...), coroutines,
// Invoke by name, end-of-frame Destroy, scenes and placeholder assets. Driven by the Player program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Runs a player loop over static lists of roots, behaviours, colliders, coroutines, invokes,
    /// timers and a destroy queue. RunFrame advances time and loads any pending scene, then runs
    /// timers, Start, up to five fixed steps with 2D triggers, a queued tap, Update, due invokes,
    /// coroutines, async operations, LateUpdate, end-of-frame coroutines and finally queued
    /// destroys. AddComponent and Clone register new behaviours and colliders and wake the active
    /// ones. DestroyNow sends OnDisable and OnDestroy and unlinks the tree. Messages are found by
    /// name through reflection and cached per type and name.
    /// </summary>
    public static class Host
    {
        static readonly List<GameObject> _roots = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Invoker> _invokes = new List<Invoker>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Action>> _timers = new List<KeyValuePair<float, Action>>();
        internal static readonly List<AsyncOperation> Operations = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static float _fixedAccum;

        /// <summary>Called with the scene name after a scene load has cleared the old roots: creates the scene's entry objects.</summary>
        public static Action<string> SceneBuilder;
        public static string SceneName = "";
        public static bool SceneLoaded;
        internal static string PendingScene;
        public static int Frame { get; private set; }

        class Invoker { public MonoBehaviour Target; public string Method; public float Due; public float Repeat; }

        // ---------------------------------------------------------------- hierarchy
        internal static void RegisterRoot(GameObject go) { if (!_roots.Contains(go)) _roots.Add(go); }
        internal static void UnregisterRoot(GameObject go) { _roots.Remove(go); }
        internal static void MarkScene(GameObject go)
        {
            foreach (var g in Subtree(go)) g._isAsset = false;
        }
        public static IEnumerable<GameObject> Roots { get { return _roots.Where(r => !r._destroyed).ToArray(); } }
        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform._children.ToArray())
                foreach (var g in Subtree(c.gameObject)) yield return g;
        }
        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (var r in _roots.ToArray())
                foreach (var g in Subtree(r)) if (!g._destroyed) yield return g;
        }

        internal static HashSet<GameObject> ActiveTree(GameObject go)
        {
            return new HashSet<GameObject>(Subtree(go).Where(g => g.activeInHierarchy));
        }
        internal static void ActivationChanged(GameObject go, HashSet<GameObject> before)
        {
            var all = Subtree(go).ToList();
            foreach (var g in all)
            {
                bool was = before.Contains(g), now = g.activeInHierarchy;
                if (was == now) continue;
                foreach (var c in g._components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb._destroyed) continue;
                    if (now)
                    {
                        if (!mb._awoken) Awaken(mb);
                        else if (mb._enabled) Call(mb, "OnEnable", null);
                    }
                    else
                    {
                        if (mb._enabled && mb._awoken) Call(mb, "OnDisable", null);
                        StopAllCoroutines(mb);
                    }
                }
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            mb._awoken = true;
            Call(mb, "Awake", null);
            if (!mb._destroyed && mb._enabled && mb.gameObject != null && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        /// <summary>Where each placeholder prefab was loaded from (Resources path, or bundle folder/name).</summary>
        internal static readonly Dictionary<GameObject, string> AssetPaths = new Dictionary<GameObject, string>();
        /// <summary>Called when a placeholder prefab is instantiated, with its load path: the Player adds what the prefab carries.</summary>
        public static Action<string, GameObject> PlaceholderInstantiated;
        /// <summary>Called when a component lands on a placeholder, before its Awake: the Player adds the parts its prefab carries.</summary>
        public static Action<Component> PlaceholderAdded;
        /// <summary>Which concrete component a placeholder carries when asked for an abstract one (set by the Player).</summary>
        public static Func<GameObject, Type, Type> ResolveAbstract;
        static readonly Dictionary<Type, Type> _concrete = new Dictionary<Type, Type>
        {
            { typeof(UI.Graphic), typeof(UI.Image) }, { typeof(UI.MaskableGraphic), typeof(UI.Image) },
            { typeof(UI.Selectable), typeof(UI.Button) }, { typeof(Collider2D), typeof(BoxCollider2D) },
        };
        internal static Type Concrete(GameObject go, Type abstractType)
        {
            Type t;
            if (_concrete.TryGetValue(abstractType, out t)) return t;
            return ResolveAbstract?.Invoke(go, abstractType);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform))
            {
                if (go.transform is RectTransform rt) return rt;
                ReplaceTransform(go, new RectTransform());
                return go.transform;
            }
            // Unity will not add an abstract type. Here a concrete type from the table or from
            // ResolveAbstract is added instead, and the abstract type is kept when neither gives
            // one.
            if (type.IsAbstract) type = Concrete(go, type) ?? type;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in r.Types) if (go.GetComponent(req) == null || (req == typeof(RectTransform) && !(go.transform is RectTransform))) AddComponent(go, req);
            var c = (Component)Activator.CreateInstance(type, true);
            go.AttachNew(c);
            if (c is Collider2D col) _colliders.Add(col);
            // Listed before the parts a placeholder fills in for it, so it starts before them (a prefab's root first).
            var mb = c as MonoBehaviour;
            if (mb != null) _behaviours.Add(mb);
            if (go._placeholder) { FillSerialized(c); PlaceholderAdded?.Invoke(c); }
            if (mb != null && go.activeInHierarchy) Awaken(mb);
            return c;
        }

        static void ReplaceTransform(GameObject go, Transform nt)
        {
            var old = go.transform;
            nt._gameObject = go;
            nt.localPosition = old.localPosition; nt.localRotation = old.localRotation; nt.localScale = old.localScale;
            foreach (var ch in old._children) { ch._parent = nt; nt._children.Add(ch); }
            old._children.Clear();
            nt._parent = old._parent;
            if (old._parent != null) { var l = old._parent._children; l[l.IndexOf(old)] = nt; }
            int i = go._components.IndexOf(old);
            go._components[i] = nt;
            go._transform = nt;
            old._destroyed = true;
        }

        // ---------------------------------------------------------------- placeholders
        /// <summary>A placeholder object standing for missing art (a prefab or a scene object).</summary>
        public static GameObject NewPlaceholder(string name, Transform parent, bool asset = false)
        {
            bool isAsset = parent != null ? parent.gameObject._isAsset : asset;
            var go = new GameObject(name, isAsset, true) { _placeholder = true };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }
        public static bool IsPlaceholder(GameObject go) { return go != null && go._placeholder; }
        /// <summary>Marks a placeholder prefab as laid out: it has all its children, so Find under it makes up none.</summary>
        public static void LayOut(GameObject go) { go._laidOut = true; }
        internal static bool LaidOut(Transform t)
        {
            for (; t != null; t = t._parent) if (t.gameObject._laidOut) return true;
            return false;
        }

        [ThreadStatic] static int _fillDepth;
        const int ArrayAssets = 64, ArrayObjects = 10;

        /// <summary>
        /// Unlike Unity, which leaves an unassigned reference null, this fills a placeholder's null
        /// public or [SerializeField] fields (declared outside the engine assembly) with made-up
        /// objects or blank assets. Arrays and lists get 64 assets or 10 objects, and nesting stops
        /// five calls deep.
        /// </summary>
        static void FillSerialized(Component c)
        {
            if (_fillDepth > 4) return;
            _fillDepth++;
            try
            {
                for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsNotSerialized) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (f.GetCustomAttribute<HideInInspector>() != null && !f.IsPublic) continue;
                        if (f.GetValue(c) != null) continue;
                        var v = MakeFor(f.FieldType, f.Name, c.transform);
                        if (v != null) f.SetValue(c, v);
                    }
                }
            }
            catch (Exception e) { Debug.LogWarning("placeholder fill: " + e.Message); }
            finally { _fillDepth--; }
        }

        static object MakeFor(Type type, string name, Transform parent)
        {
            if (type.IsArray)
            {
                var et = type.GetElementType();
                if (!typeof(Object).IsAssignableFrom(et)) return null;
                int n = IsAssetType(et) ? ArrayAssets : ArrayObjects;
                var arr = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++) arr.SetValue(MakeFor(et, name + i, parent), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = type.GetGenericArguments()[0];
                if (!typeof(Object).IsAssignableFrom(et)) return null;
                var list = (IList)Activator.CreateInstance(type);
                int n = IsAssetType(et) ? ArrayAssets : ArrayObjects;
                for (int i = 0; i < n; i++) list.Add(MakeFor(et, name + i, parent));
                return list;
            }
            if (!typeof(Object).IsAssignableFrom(type)) return null;
            if (type == typeof(GameObject)) return NewPlaceholder(name, parent);
            if (type == typeof(Transform) || type == typeof(RectTransform)) return NewPlaceholder(name, parent).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                return NewPlaceholder(name, parent).GetComponent(type);
            }
            if (type.IsAbstract) return null;
            return BlankAsset(type, name);
        }

        static bool IsAssetType(Type t) { return !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject); }

        /// <summary>A blank asset (sprite, clip, texture, material, font, text...) standing for missing art.</summary>
        public static Object BlankAsset(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return NewPlaceholder(name, null, true);
            if (typeof(Component).IsAssignableFrom(type)) return NewPlaceholder(name, null, true).GetComponent(type);
            var ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(c => c.GetParameters().Length).First();
            var o = (Object)ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
            o.name = name;
            return o;
        }

        // ---------------------------------------------------------------- cloning
        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject;
            var comp = original as Component;
            if (go == null && comp == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var src = go ?? comp.gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            foreach (var kv in map.ToArray())
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map);
            if (parent != null) clone.transform.SetParent(parent, worldStays);
            else { clone._isAsset = false; MarkScene(clone); RegisterRoot(clone); }
            string assetPath;
            if (src._placeholder && AssetPaths.TryGetValue(src, out assetPath)) PlaceholderInstantiated?.Invoke(assetPath, clone);
            var before = new HashSet<GameObject>();
            ActivationChanged(clone, before);
            if (comp != null) return map[comp];
            return clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true, src.transform is RectTransform)
            {
                _placeholder = src._placeholder, _laidOut = src._laidOut, _activeSelf = src._activeSelf, tag = src.tag, layer = src.layer
            };
            map[src] = go; map[src.transform] = go.transform;
            var st = src.transform; var dt = go.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            if (st is RectTransform sr && dt is RectTransform dr)
            {
                dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot; dr.sizeDelta = sr.sizeDelta;
            }
            foreach (var c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachNew(nc);
                if (nc is Collider2D col) _colliders.Add(col);
                if (nc is MonoBehaviour mb) _behaviours.Add(mb);
                map[c] = nc;
            }
            foreach (var ch in st._children.ToArray())
            {
                if (ch._destroyed) continue;
                var cc = CloneTree(ch.gameObject, map);
                cc.transform._parent = dt; dt._children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>
        /// What Instantiate copies, as Unity does: the serialized fields (public or [SerializeField]; all state of
        /// the engine's own components), with references inside the copied hierarchy pointing at the copies and
        /// lists copied; events come fresh (no runtime listener is copied); other fields keep their initial values.
        /// </summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Host).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "_gameObject" || f.Name == "_awoken" || f.Name == "_started" || f.Name == "_destroyed") continue;
                    if (!engine && (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    var v = f.GetValue(src);
                    if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                    else v = CopyValue(v, map);
                    f.SetValue(dst, v);
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (v is Object o) return map != null && map.TryGetValue(o, out mapped) ? mapped : v;
            if (v is Array a && !(v is string))
            {
                var c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
                return c;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var c = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) c.Add(CopyValue(e, map));
                return c;
            }
            return v;
        }

        // ---------------------------------------------------------------- destroy
        internal static void QueueDestroy(Object o) { if (!_destroyQueue.Contains(o)) _destroyQueue.Add(o); }
        internal static void Schedule(float delay, Action a) { _timers.Add(new KeyValuePair<float, Action>(Time.time + delay, a)); }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            var go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                    foreach (var g in Subtree(go).Where(x => x.activeInHierarchy).ToArray())
                        foreach (var mb in g._components.OfType<MonoBehaviour>().ToArray())
                            if (mb._enabled && mb._awoken && !mb._destroyed) Call(mb, "OnDisable", null);
                foreach (var g in Subtree(go).Reverse().ToArray())
                {
                    foreach (var c in g._components.ToArray()) KillComponent(c);
                    g._destroyed = true;
                    UnregisterRoot(g);
                }
                var p = go.transform._parent;
                if (p != null) p._children.Remove(go.transform);
                return;
            }
            var comp = o as Component;
            if (comp != null)
            {
                // Unity refuses to destroy a Transform and logs an error; here the whole
                // GameObject is destroyed instead.
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                var mb = comp as MonoBehaviour;
                if (mb != null && mb._enabled && mb._awoken && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                KillComponent(comp);
                comp.gameObject._components.Remove(comp);
                return;
            }
            o._destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c._destroyed) return;
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb._awoken) Call(mb, "OnDestroy", null);
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
                _behaviours.Remove(mb);
            }
            c._destroyed = true;
        }

        // ---------------------------------------------------------------- messages
        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            MethodInfo m;
            if (_methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            _methods[key] = m;
            return m;
        }

        /// <summary>Calls a message method by name (any access), as Unity does; exceptions are logged, not thrown.</summary>
        public static object Call(object target, string name, object arg)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return null;
            try
            {
                var ps = m.GetParameters();
                return m.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var co = new Coroutine { Owner = owner, Root = routine };
            co.Stack.Push(routine);
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.Done = true;
                return co;
            }
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.LastStep = Frame;
            co.Wait = null;
            while (!co.Done)
            {
                var top = co.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.Done = true; break; }
                if (!moved)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0) { co.Done = true; break; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { co.Stack.Push(nested); continue; }
                co.Wait = cur;
                if (cur is WaitForSeconds ws) co.ResumeAt = Time.time + ws.Seconds;
                else if (cur is WaitForSecondsRealtime wr) co.ResumeAt = Time.realtimeSinceStartup + wr.waitTime;
                break;
            }
            if (co.Done) _coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (co.LastStep == Frame) return false;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= co.ResumeAt;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.ResumeAt;
            if (w is Coroutine c) return c.Done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is DG.Tweening.WaitForTween wt) return wt.Tween.Killed || wt.Tween.Ended;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (co.Done) continue;
                if (co.Owner == null || !co.Owner.gameObject.activeInHierarchy) { co.Done = true; _coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (!ReferenceEquals(co.Owner, owner)) continue;
                bool hit = ReferenceEquals(co, routine) || ReferenceEquals(co.Root, routine)
                    || (routine is string s && co.Root.GetType().Name.Contains("<" + s + ">"));
                if (hit) { co.Done = true; _coroutines.Remove(co); }
            }
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in _coroutines.ToArray())
                if (ReferenceEquals(co.Owner, owner)) { co.Done = true; _coroutines.Remove(co); }
        }

        // ---------------------------------------------------------------- invoke
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            _invokes.Add(new Invoker { Target = mb, Method = method, Due = Time.time + time, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            _invokes.RemoveAll(i => ReferenceEquals(i.Target, mb) && (method == null || i.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return _invokes.Any(i => ReferenceEquals(i.Target, mb) && (method == null || i.Method == method));
        }

        // ---------------------------------------------------------------- scenes
        public static GameObject FindInScene(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var parts = path.Trim('/').Split('/');
            if (parts.Length == 1)
            {
                var hit = AllSceneObjects().FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy);
                if (hit != null || !SceneLoaded) return hit;
            }
            // Once a scene is loaded, a missing root or child along the path is made as a
            // placeholder, so the lookup still returns an object where Unity's GameObject.Find
            // would give null. Before a scene is loaded it gives null.
            var root = _roots.FirstOrDefault(r => !r._destroyed && r.name == parts[0] && r.activeInHierarchy);
            if (root == null)
            {
                if (!SceneLoaded) return null;
                root = NewPlaceholder(parts[0], null);
            }
            var t = root.transform;
            for (int i = 1; i < parts.Length; i++)
            {
                var next = t._children.FirstOrDefault(c => !c._destroyed && c.name == parts[i] && c.gameObject._activeSelf);
                if (next == null)
                {
                    if (!SceneLoaded) return null;
                    next = NewPlaceholder(parts[i], t).transform;
                }
                t = next;
            }
            return t.gameObject;
        }

        public static void LoadSceneNow(string name)
        {
            foreach (var r in _roots.ToArray())
                if (!r._dontDestroy && !r._destroyed) DestroyNow(r);
            SceneName = name;
            SceneLoaded = true;
            SceneBuilder?.Invoke(name);
            SceneManagement.SceneManager.RaiseLoaded(name);
        }

        // ---------------------------------------------------------------- the frame
        /// <summary>Runs one frame of the player loop.</summary>
        public static void RunFrame()
        {
            Frame++;
            Time.Advance();
            if (PendingScene != null) { var s = PendingScene; PendingScene = null; LoadSceneNow(s); }

            foreach (var t in _timers.Where(t => t.Key <= Time.time).ToArray()) { _timers.Remove(t); t.Value(); }

            var snapshot = _behaviours.ToArray();
            foreach (var mb in snapshot)
                if (!mb._started && Live(mb)) { mb._started = true; Call(mb, "Start", null); }

            _fixedAccum += Time.deltaTime;
            int steps = 0;
            // Catch-up stops after five fixed steps and drops the rest of the accumulated time.
            // Unity bounds catch-up by Time.maximumDeltaTime instead.
            while (_fixedAccum >= Time.fixedDeltaTime && steps < 5)
            {
                _fixedAccum -= Time.fixedDeltaTime; steps++;
                foreach (var mb in snapshot) if (mb._started && Live(mb)) Call(mb, "FixedUpdate", null);
                Triggers();
            }
            if (steps == 5) _fixedAccum = 0;

            if (Input.TapFrame == Frame) MouseDown(Input.mousePosition);

            foreach (var mb in snapshot) if (mb._started && Live(mb)) Call(mb, "Update", null);

            foreach (var inv in _invokes.Where(i => i.Due <= Time.time).ToArray())
            {
                if (inv.Target == null) { _invokes.Remove(inv); continue; }
                if (inv.Repeat > 0) inv.Due += inv.Repeat; else _invokes.Remove(inv);
                Call(inv.Target, inv.Method, null);
            }

            RunCoroutines(false);
            foreach (var op in Operations.ToArray()) op.Tick();

            foreach (var mb in _behaviours.ToArray()) if (mb._started && Live(mb)) Call(mb, "LateUpdate", null);

            RunCoroutines(true);

            // Queued destroys run after LateUpdate and after WaitForEndOfFrame coroutines, and
            // repeat while OnDisable or OnDestroy queue more. Unity carries them out after the
            // update loop but before rendering, so ahead of end-of-frame coroutines.
            while (_destroyQueue.Count > 0)
            {
                var q = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
            }
        }

        // ---------------------------------------------------------------- 2D contacts (boxes and circles as boxes)
        static HashSet<long> _contacts = new HashSet<long>();
        static readonly List<Collider2D> _colliders = new List<Collider2D>();

        /// <summary>
        /// Colliders become axis-aligned boxes: rotation is ignored and a circle counts as the
        /// square around it, where Unity tests the real rotated shapes.
        /// </summary>
        static Rect Box(Collider2D c)
        {
            var t = c.transform; var s = t.lossyScale; var p = t.position;
            Vector2 size = c is BoxCollider2D b ? b.size : c is CircleCollider2D r ? Vector2.one * (2 * r.radius) : Vector2.zero;
            size = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y));
            var centre = new Vector2(p.x + c.offset.x * s.x, p.y + c.offset.y * s.y);
            return new Rect(centre - size / 2, size);
        }

        /// <summary>Each fixed step: overlapping 2D colliders (one a trigger, one with a Rigidbody2D) get OnTriggerEnter2D/Stay2D.</summary>
        static void Triggers()
        {
            _colliders.RemoveAll(c => c._destroyed);
            if (_colliders.Count < 2) { _contacts.Clear(); return; }
            var cols = _colliders.Where(c => c._enabled && c.gameObject.activeInHierarchy).ToArray();
            var now = new HashSet<long>();
            var boxes = cols.Select(Box).ToArray();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    // Pairs where neither collider is a trigger are skipped, so no collision
                    // messages are ever sent, unlike Unity.
                    if (!(cols[i].isTrigger || cols[j].isTrigger) || !boxes[i].Overlaps(boxes[j])) continue;
                    if (cols[i].GetComponentInParent<Rigidbody2D>() == null && cols[j].GetComponentInParent<Rigidbody2D>() == null) continue;
                    long key = ((long)cols[i].GetInstanceID() << 32) | (uint)cols[j].GetInstanceID();
                    now.Add(key);
                    string msg = _contacts.Contains(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    Send(cols[i].gameObject, msg, cols[j]);
                    Send(cols[j].gameObject, msg, cols[i]);
                }
            // A pair that stops overlapping just drops out of the set, so no OnTriggerExit2D is
            // sent, unlike Unity.
            _contacts = now;
        }

        static void Send(GameObject go, string message, object arg)
        {
            if (go == null || go._destroyed) return;
            foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray()) if (Live(mb)) Call(mb, message, arg);
        }

        /// <summary>A tap: OnMouseDown on the scripts of the 2D collider under the point.</summary>
        static void MouseDown(Vector3 screen)
        {
            // The UI canvas: the screen centre at 0,0, one unit a pixel (as RectTransformUtility maps it).
            var world = new Vector2(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f);
            // Unity casts from the main camera and picks the nearest collider; here the first
            // listed box that holds the point wins, with no camera.
            var hit = _colliders.FirstOrDefault(c => !c._destroyed && c._enabled && c.gameObject.activeInHierarchy && Box(c).Contains(world));
            if (hit != null) Send(hit.gameObject, "OnMouseDown", null);
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb._destroyed && mb._awoken && mb._enabled && mb.gameObject != null && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Destroys every object, scene-kept or not, and forgets pending work: a clean player for the next run.</summary>
        public static void Reset()
        {
            // OnDestroy handlers may make new objects (a manager's Instance): destroy until none is left.
            for (int pass = 0; pass < 10 && _roots.Any(r => !r._destroyed); pass++)
                foreach (var r in _roots.ToArray()) if (!r._destroyed) DestroyNow(r);
            _roots.Clear(); _coroutines.Clear(); _invokes.Clear(); _destroyQueue.Clear(); _timers.Clear(); Operations.Clear();
            PendingScene = null; SceneLoaded = false; SceneName = "";
            DG.Tweening.DOTween.Clear();
            Application.quitRequested = false;
            Debug.unityLogger.logEnabled = true;
        }

        /// <summary>Sends a message (such as OnApplicationQuit) to every live behaviour.</summary>
        public static void Broadcast(string message, object arg = null)
        {
            foreach (var mb in _behaviours.ToArray()) if (!mb._destroyed && mb._awoken) Call(mb, message, arg);
        }
    }

}
