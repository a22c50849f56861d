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
            { "LHD", new[] { typeof(Assets.Scripts.Main.LongHuDouMain) } },
            { "BRNN", new[] { typeof(Assets.Scripts.Game.BRNN.Ui.BRNNMain) } },
            { "BJL_Horizontal", new[] { typeof(Assets.Scripts.Game.BJL.BJLMain) } },
            { "BJL_Vertical", new[] { typeof(Assets.Scripts.Game.BJL.BJLMain) } },
            { "DDZ", new[] { GameType("Assets.Scripts.Game.DDZ.Manager.DDZMain") } },
            { "PDK", new[] { typeof(Assets.Scripts.Game.PDK.PDKMain) } },
            { "Zjh", new[] { typeof(Assets.Scripts.Game.Zjh.ZjhMain) } },
            { "DZPK", new[] { typeof(Assets.Scripts.Game.DZPK.Manager.DZPKGameMain) } },
            { "Fishing", new[] { typeof(Assets.Scripts.Game.Fishing.FishingMain) } },
            { "ERMJ", new[] { typeof(Assets.Scripts.Game.ERMJ.ERMJMain) } },
            { "BlackJack", new[] { typeof(Assets.Scripts.Game.BlackJack.BlackJackMain) } },
            { "TGPD", new[] { typeof(Assets.Scripts.Game.TGPD.TgpdMain) } },
            { "CSD", new[] { typeof(Assets.Scripts.Game.CSD.Manager.CSDGameMain) } },
            { "QZNN", new[] { typeof(Assets.Scripts.Game.QZNN.NNMain) } },
            { "NN", new[] { typeof(Assets.Scripts.Game.MPQZ.NNMain) } },
            { "QHB", new[] { typeof(Assets.Scripts.Game.QHB.Manager.QHBGameMain) } },
            { "H5", new[] { typeof(Assets.Scripts.Module.GameH5.GameH5Main) } },
            { "Test", new[] { typeof(Assets.Scripts.Main.TestMain) } },
        };

        /// <summary>A game type that the entry assembly can't name (not public).</summary>
        static Type GameType(string fullName) { return typeof(Assets.Scripts.Main.HallMain).Assembly.GetType(fullName, true); }

        /// <summary>Builds the named scene's entry objects; an unknown scene stays empty (its objects are placeholders).</summary>
        public static void Build(string scene)
        {
            Type[] entries;
            if (!Scenes.TryGetValue(scene, out entries))
            {
                Debug.LogWarning("[player] scene '" + scene + "' has no entry in the scene table");
                return;
            }
            // A UI scene carries its EventSystem.
            new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem), typeof(UnityEngine.EventSystems.StandaloneInputModule));
            foreach (var t in entries)
                new GameObject(t.Name).AddComponent(t);
        }
    }
}
