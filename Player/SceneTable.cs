using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The scenes the game loads by name, each with the entry component(s) the scene carries.
    /// No scene file exists: loading a scene creates one object per entry and adds the component.
    /// </summary>
    public static class SceneTable
    {
        public const string First = "Main";

        public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>
        {
            { "Main", new[] { typeof(LuaFramework.Main) } },
            { "Logo", new[] { typeof(Assets.Scripts.Main.LogoMain) } },
            { "Login", new[] { typeof(Assets.Scripts.Main.LoginMain) } },
            { "Hall", new[] { typeof(Assets.Scripts.Main.HallMain) } },
        };

        /// <summary>Builds the named scene's entry objects; an unknown scene stays empty (its objects are placeholders).</summary>
        public static void Build(string scene)
        {
            Type[] entries;
            if (!Scenes.TryGetValue(scene, out entries))
            {
                Debug.LogWarning("[player] scene '" + scene + "' has no entry in the scene table");
                return;
            }
            foreach (var t in entries)
                new GameObject(t.Name).AddComponent(t);
        }
    }
}
