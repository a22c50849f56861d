using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// No prefab exists: when the code asks a placeholder object for an abstract component (a list row's
    /// ViewItem, say), the row the prefab would carry is the concrete subclass that lives nearest the
    /// components above it — same namespace first, then the longest shared name.
    /// </summary>
    public static class PlaceholderParts
    {
        static readonly Dictionary<Type, Type[]> _subclasses = new Dictionary<Type, Type[]>();

        /// <summary>The components a panel's prefab carries on its children (child path, component), which no code adds.</summary>
        public static readonly Dictionary<Type, KeyValuePair<string, Type>[]> PrefabChildren = new Dictionary<Type, KeyValuePair<string, Type>[]>
        {
            {
                typeof(Assets.Scripts.Module.EldatoHall.Ui.EldatoHallPanel), new[]
                {
                    Part<Assets.Scripts.Module.EldatoHall.Ui.EldatoHallTopLeft>("TopLeft"),
                    Part<Assets.Scripts.Module.EldatoHall.Ui.CustomHallPanel>("MyCenter"),
                    Part<Assets.Scripts.Module.EldatoHall.Ui.EldatoTopRight>("EldatoTopRight"),
                    Part<Assets.Scripts.Module.EldatoHall.Ui.EldatoRightDown>("EldatoRightDown"),
                    Part<Assets.Scripts.Module.EldatoHall.HallUi.EldatoLeftDown>("EldatoLeftDown"),
                }
            },
        };

        static KeyValuePair<string, Type> Part<T>(string path) { return new KeyValuePair<string, Type>(path, typeof(T)); }

        /// <summary>Adds the parts the prefab carries when its panel component lands on a placeholder.</summary>
        public static void Added(Component c)
        {
            KeyValuePair<string, Type>[] parts;
            if (!PrefabChildren.TryGetValue(c.GetType(), out parts)) return;
            foreach (var p in parts) c.transform.Find(p.Key).gameObject.GetComponent(p.Value);
        }

        public static Type Resolve(GameObject go, Type abstractType)
        {
            Type[] candidates;
            if (!_subclasses.TryGetValue(abstractType, out candidates))
                _subclasses[abstractType] = candidates = abstractType.Assembly.GetTypes()
                    .Where(t => abstractType.IsAssignableFrom(t) && !t.IsAbstract).ToArray();
            if (candidates.Length == 0) return null;
            var owners = new List<Type>();
            for (var t = go.transform; t != null; t = t.parent)
                owners.AddRange(t.gameObject.GetComponents<MonoBehaviour>().Select(c => c.GetType()));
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
