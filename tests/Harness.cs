using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Boots a scene through the Player's own start and runs its frames.</summary>
    public static class Harness
    {
        public static string DataDir;

        public static void Boot(string scene, string server = "127.0.0.1:1")
        {
            Host.Reset();
            ResetStatics(typeof(Assets.Scripts.Main.HallMain).Assembly);
            DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Player.Program.Boot(scene, server, DataDir);
        }

        /// <summary>
        /// A fresh process for the game code: every static field back to its default, then each type's
        /// static initializer run again, so no test sees what an earlier one left behind.
        /// </summary>
        static void ResetStatics(System.Reflection.Assembly game)
        {
            const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            var types = game.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
            foreach (var t in types)
                foreach (var f in t.GetFields(all))
                    if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            foreach (var t in types)
                if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
        }

        /// <summary>Runs frames until the condition holds; fails after the timeout.</summary>
        public static void RunUntil(Func<bool> condition, float seconds = 10, string what = "condition")
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (!condition())
            {
                if (Time.realtimeSinceStartup > end) throw new Xunit.Sdk.XunitException("timed out waiting for " + what + "\n" + Screen());
                Player.Program.Frame();
            }
        }

        public static void Run(float seconds) { Player.Program.Run(seconds); }

        public static GameObject Find(string path) { return Player.Program.Resolve(path); }

        public static T Component<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>What the Player's `tree` command prints.</summary>
        public static string Screen()
        {
            var w = new StringWriter();
            foreach (var r in Host.Roots) Player.Program.Tree(r, 0, w);
            return w.ToString();
        }

        public static void Do(string command)
        {
            float wait;
            Player.Program.Command(command, Console.Out, out wait);
            if (wait > 0) Run(wait);
        }
    }
}
