using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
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

        /// <summary>The hall (scenarios/lhd-hall.json: launcher, login, games 2, 13, 15, 23) with a game's rules in front;
        /// the fields of the game's own 901 reply (its game list, its role) take the place of the hall's.</summary>
        static StandInServer Serve(string game)
        {
            var hall = Scenario.Load(Path.Combine("scenarios", "lhd-hall.json"));
            var g = Scenario.Load(Path.Combine("scenarios", game));
            var begin = hall.Tcp.First(t => t.Matches(901)).Send[0].Fields;
            foreach (var r in g.Tcp.Where(r => r.Matches(901)).ToList())
            {
                foreach (var p in r.Send[0].Fields.Properties()) begin[p.Name] = p.Value;
                g.Tcp.Remove(r);
            }
            hall.Http.InsertRange(0, g.Http);
            hall.Tcp.InsertRange(0, g.Tcp);
            var server = new StandInServer(hall);
            server.Start();
            return server;
        }

        public static void Boot(StandInServer server) { Boot("Main", server.Host + ":" + server.Port); }

        /// <summary>A game's scenario served after the hall's, Main booted against it, and the game entered by its hall icon.</summary>
        public static StandInServer Enter(string game, int gameId)
        {
            var server = Serve(game);
            try { Boot(server); EnterFromHall(server, gameId); }
            catch { server.Dispose(); throw; }
            return server;
        }

        /// <summary>From the hall, the game's icon as a player presses it: a first press fetches the game's files, the next
        /// joins its room (cmd 100); then the game's scene.</summary>
        static void EnterFromHall(StandInServer server, int gameId)
        {
            var icon = "MyGrid/" + gameId + "/ImageBg";
            RunUntil(() => Find(icon) != null, 30, "the hall's game list");
            RunUntil(() => { if (Find(icon) != null) Do("click " + icon); Run(0.5f); return server.Received.Any(p => p.Cmd == 100); }, 10, "the join request");
            Assert.Equal(gameId, Convert.ToInt32(server.Received.First(p => p.Cmd == 100).Fields["game_type"]));
            RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Hall", 15, "the game's scene");
        }

        /// <summary>Runs until the server has got cmd count times.</summary>
        public static void Sent(StandInServer server, int cmd, int count = 1)
        {
            RunUntil(() => server.Received.Count(p => p.Cmd == cmd) >= count, 5, "cmd " + cmd);
        }

        /// <summary>Whether the client has asked the server for a URL holding this text.</summary>
        public static bool Asked(StandInServer server, string request) { return server.HttpRequests.Any(r => r.Contains(request)); }

        /// <summary>The text shown at the path, or null while nothing is there.</summary>
        public static string Text(string path)
        {
            var go = Find(path);
            return go == null ? null : go.GetComponent<UnityEngine.UI.Text>().text;
        }

        /// <summary>Runs until the screen shows the text, then a few frames more so a new panel's Start has wired its buttons.</summary>
        public static void Shows(string text, float seconds = 8)
        {
            RunUntil(() => Screen().Contains(text), seconds, "\"" + text + "\"");
            Run(0.2f);
        }

        /// <summary>Clicks the path once it is shown and its panel has opened (listeners are added as it opens).</summary>
        public static void Click(string path)
        {
            RunUntil(() => Find(path) != null, 5, path);
            Run(0.3f);
            Do("click " + path);
        }

        /// <summary>Presses this object as the Player's click does, a few frames on (rows of one list share their path,
        /// and a new row subscribes in its Start).</summary>
        public static void Click(GameObject go)
        {
            Run(0.1f);
            var ev = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerPress = go };
            ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerClickHandler);
        }
    }
}
