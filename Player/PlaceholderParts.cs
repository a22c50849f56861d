using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// No prefab exists, so a panel's prefab is a placeholder. What the prefab would carry that no code adds —
    /// components on its children, list rows, serialized values — is laid out here, per panel type, when the
    /// panel's component lands on a placeholder (before its Awake). The layouts live in Prefabs/*.cs, one
    /// method named …Prefabs per area.
    /// </summary>
    public static partial class PlaceholderParts
    {
        static readonly Dictionary<Type, Type[]> _subclasses = new Dictionary<Type, Type[]>();
        static readonly Dictionary<Type, Action<Component>> _layouts = new Dictionary<Type, Action<Component>>();
        static readonly Dictionary<Type, Type> _rows = new Dictionary<Type, Type>();

        static PlaceholderParts()
        {
            foreach (var m in typeof(PlaceholderParts).GetMethods(BindingFlags.Static | BindingFlags.NonPublic))
                if (m.Name.EndsWith("Prefabs") && m.GetParameters().Length == 0) m.Invoke(null, null);
        }

        /// <summary>Lays out T's prefab when T lands on a placeholder.</summary>
        static void Prefab<T>(Action<T> layout) where T : Component { _layouts[typeof(T)] = c => layout((T)c); }

        static readonly Dictionary<string, Action<GameObject>> _assets = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Lays out an instance of the prefab at this load path (e.g. "Game/QHB/Prefabs/QHBGameRoot"), for prefabs no code puts a component on.</summary>
        static void PrefabAt(string path, Action<GameObject> layout) { _assets[path] = layout; }

        public static void Instantiated(string path, GameObject clone)
        {
            Action<GameObject> layout;
            if (_assets.TryGetValue(path, out layout)) layout(clone);
        }

        /// <summary>The list row (a concrete subclass of an abstract component) that the owner's prefab carries.</summary>
        static void Row<TOwner, TRow>() { _rows[typeof(TOwner)] = typeof(TRow); }

        /// <summary>The component T on the owner's child at path (made if missing).</summary>
        static T Part<T>(Component owner, string path) where T : Component
        {
            return owner.transform.Find(path).gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Puts a filled field's object in a box of its own, as prefab rows are, so code that hides the field's
        /// parent hides the box and not the panel.
        /// </summary>
        static void Box(Component field) { Box(field.gameObject); }
        static void Box(GameObject field)
        {
            var t = field.transform;
            var box = UnityEngine.StandIn.Host.NewPlaceholder(t.name + "Box", t.parent);
            t.SetParent(box.transform, false);
        }

        public static void Added(Component c)
        {
            Action<Component> layout;
            if (_layouts.TryGetValue(c.GetType(), out layout)) layout(c);
        }

        /// <summary>
        /// The concrete subclass a placeholder carries when the code asks it for an abstract component: the row
        /// named for an owner above it, else one an owner declares a field of, else the subclass nearest the
        /// components above it — same namespace first, then the longest shared name.
        /// </summary>
        public static Type Resolve(GameObject go, Type abstractType)
        {
            // A prefab that carries its own script (a panel's mask, a row) carries no other one.
            if (go.GetComponents<MonoBehaviour>().Any(c => c.GetType().Assembly == abstractType.Assembly)) return null;
            Type[] candidates;
            if (!_subclasses.TryGetValue(abstractType, out candidates))
                _subclasses[abstractType] = candidates = abstractType.Assembly.GetTypes()
                    .Where(t => abstractType.IsAssignableFrom(t) && !t.IsAbstract).ToArray();
            if (candidates.Length == 0) return null;
            var owners = new List<Type>();
            for (var t = go.transform; t != null; t = t.parent)
                owners.AddRange(t.gameObject.GetComponents<MonoBehaviour>().Select(c => c.GetType()));
            foreach (var o in owners)
            {
                Type row;
                if (_rows.TryGetValue(o, out row) && abstractType.IsAssignableFrom(row)) return row;
            }
            foreach (var o in owners)
            {
                var declared = o.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Select(f => f.FieldType).FirstOrDefault(t => candidates.Contains(t));
                if (declared != null) return declared;
            }
            return candidates.OrderByDescending(c => owners.Select(o => Score(o, c)).DefaultIfEmpty(0).Max()).First();
        }

        static int Score(Type owner, Type candidate)
        {
            int ns = Common(owner.Namespace ?? "", candidate.Namespace ?? "");
            int name = Enumerable.Range(0, owner.Name.Length).Max(i => Common(owner.Name.Substring(i), candidate.Name));
            return ns * 100 + name;
        }

        static int Common(string a, string b)
        {
            int n = 0;
            while (n < a.Length && n < b.Length && a[n] == b[n]) n++;
            return n;
        }
    }
}
