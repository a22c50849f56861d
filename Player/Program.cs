using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The start: does the Unity player's part over the engine stand-in. It loads the first scene, runs frames in
    /// real time and reads typed commands, one a line, from standard input:
    /// tree [PATH], click PATH, type PATH TEXT, tap X Y (screen pixels), key KEY, wait SECONDS, quit.
    /// Usage: Player.exe [--scene NAME] [--server 127.0.0.1:PORT] [--data DIR]
    /// </summary>
    public static class Program
    {
        public const string DefaultServer = "127.0.0.1:18080";

        public static int Main(string[] args)
        {
            // UTF-8 without a byte-order mark, so output starts with no marker bytes and non-ASCII
            // text prints intact.
            Console.OutputEncoding = new UTF8Encoding(false);
            string scene = SceneTable.First, server = DefaultServer, data = null;
            // Options come in name/value pairs, and a trailing name with no value is ignored. Any
            // unknown name exits with code 2 before anything boots.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[i + 1]; break;
                    case "--server": server = args[i + 1]; break;
                    case "--data": data = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            Boot(scene, server, data);
            // Console.ReadLine blocks, so a background thread queues the lines. IsBackground lets
            // the process end while that thread is still blocked, and CompleteAdding at end of
            // input makes IsCompleted true.
            var input = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) input.Add(line);
                input.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();

            // A real-time deadline; 0 lets commands run at once.
            float waitUntil = 0;
            while (!Application.quitRequested)
            {
                Frame();
                if (Time.realtimeSinceStartup < waitUntil) continue;
                string cmd;
                // Several queued commands can run in one frame until one sets a wait. For "click
                // A", "wait 2", "tree", the click and the wait run now, and tree runs after about
                // two seconds of frames.
                while (Time.realtimeSinceStartup >= waitUntil && input.TryTake(out cmd))
                {
                    float wait;
                    if (!Command(cmd, Console.Out, out wait)) return 0;
                    waitUntil = Time.realtimeSinceStartup + wait;
                }
                // End of input stops the loop only once the last wait has run out, so a script
                // ending in "wait 5" still gets five seconds of frames.
                if (input.IsCompleted && Time.realtimeSinceStartup >= waitUntil) break;
            }
            Host.Broadcast("OnApplicationQuit");
            return 0;
        }

        /// <summary>Points the engine at the shipped data and the server setting, then loads the first scene.</summary>
        public static void Boot(string scene, string server, string dataDir)
        {
            Application.contentRoot = FindContentRoot();
            // Without --data, every run shares one fixed folder under the temp directory. The
            // folder is created before PlayerPrefs reloads.
            Application.persistentDataPath = Path.GetFullPath(dataDir ?? Path.Combine(Path.GetTempPath(), "game-player-data"));
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Reload();
            Assets.Scripts.Manager.AppConfig.PreperUrl = new[] { "http://" + server + "/web_new.json" };
            Assets.Scripts.Manager.AppConfig.WebUrlList = new System.Collections.Generic.List<string> { "http://" + server };
            Assets.Scripts.Manager.AppConfig.PhpUrl = "http://" + server + "/";
            // These hooks are set before LoadSceneNow, which builds the scene and its placeholder
            // parts through them.
            Host.SceneBuilder = SceneTable.Build;
            Host.ResolveAbstract = PlaceholderParts.Resolve;
            Host.PlaceholderAdded = PlaceholderParts.Added;
            Host.PlaceholderInstantiated = PlaceholderParts.Instantiated;
            Debug.Log("[player] scene " + scene + ", server " + server + ", data " + Application.persistentDataPath);
            Host.LoadSceneNow(scene);
        }

        static string FindContentRoot()
        {
            // Walks up from the executable's folder to the first ancestor holding
            // 002_AssetsScripts. Otherwise it returns that path under the working directory, even
            // if the folder does not exist.
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                var c = Path.Combine(d.FullName, "002_AssetsScripts");
                if (Directory.Exists(c)) return c;
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "002_AssetsScripts");
        }

        /// <summary>Runs one frame, then sleeps to the target frame rate.</summary>
        public static void Frame()
        {
            float start = Time.realtimeSinceStartup;
            Host.RunFrame();
            // A target of 0 or below means 60 fps.
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            // At 60 fps, a frame that took 5 ms sleeps (16.67 − 5) ms, truncated to 11 ms. A frame
            // that took longer than the budget does not sleep.
            int ms = (int)((1f / rate - (Time.realtimeSinceStartup - start)) * 1000);
            if (ms > 0) Thread.Sleep(ms);
        }

        /// <summary>Runs frames in real time for the given seconds.</summary>
        public static void Run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end && !Application.quitRequested) Frame();
        }

        /// <summary>Carries out one typed command; false for quit. wait is how long to run frames before the next one.</summary>
        public static bool Command(string line, TextWriter output, out float wait)
        {
            wait = 0;
            // Null and blank lines are ignored.
            line = (line ?? "").Trim();
            if (line.Length == 0) return true;
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (verb)
            {
                case "quit": return false;
                case "wait":
                    // Invariant culture makes "0.5" parse in any locale. A missing or bad number,
                    // as in a bare "wait", throws a FormatException.
                    wait = float.Parse(rest, CultureInfo.InvariantCulture);
                    break;
                case "tree":
                    if (rest.Length == 0) foreach (var r in Host.Roots) Tree(r, 0, output);
                    else { var go = Resolve(rest); if (go != null) Tree(go, 0, output); else output.WriteLine("no object at " + rest); }
                    break;
                case "click":
                    {
                        var go = Resolve(rest);
                        if (go == null) { output.WriteLine("no object at " + rest); break; }
                        // Sends a left-button down, up and click to the object itself. Only the
                        // click's result is reported, and it is false when the object has no click
                        // handler.
                        var ev = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerPress = go };
                        ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerDownHandler);
                        ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerUpHandler);
                        if (!ExecuteEvents.Execute(go, ev, ExecuteEvents.pointerClickHandler)) output.WriteLine("nothing to click at " + rest);
                        break;
                    }
                case "type":
                    {
                        // The path ends at the first space. The rest is typed as it stands, inner
                        // spaces included, and no text types an empty string.
                        int s2 = rest.IndexOf(' ');
                        var path = s2 < 0 ? rest : rest.Substring(0, s2);
                        var go = Resolve(path);
                        var field = go != null ? go.GetComponent<InputField>() : null;
                        if (field == null) { output.WriteLine("no input field at " + path); break; }
                        field.TypeText(s2 < 0 ? "" : rest.Substring(s2 + 1));
                        break;
                    }
                case "tap":
                    {
                        // Needs two numbers separated by one space; fewer parts throw.
                        var xy = rest.Split(' ');
                        Input.Tap(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                        break;
                    }
                case "key":
                    {
                        KeyCode k;
                        // KeyCode names match ignoring case, so "return" gives KeyCode.Return.
                        if (Enum.TryParse(rest, true, out k)) Input.PressKey(k); else output.WriteLine("unknown key " + rest);
                        break;
                    }
                // An unknown verb prints the usage and still returns true.
                default: output.WriteLine("commands: tree [PATH] | click PATH | type PATH TEXT | tap X Y | key KEY | wait SECONDS | quit"); break;
            }
            return true;
        }

        /// <summary>
        /// An active object by its path from a root, or else the first (depth first) whose path ends with PATH.
        /// A segment NAME[n] is the n-th active sibling of that name (from 0).
        /// </summary>
        public static GameObject Resolve(string path)
        {
            // Leading and trailing slashes are dropped. An exact path from an active root is tried
            // first. Then each active object, depth first, is tried as a parent whose active
            // children start the path, so "Panel/OK" can find Canvas/Main/Panel/OK.
            var parts = path.Trim('/').Split('/');
            var roots = Host.Roots.Where(g => g.activeInHierarchy).ToList();
            return Walk(roots, parts) ?? roots.SelectMany(Everything).Where(g => g.activeInHierarchy)
                .Select(g => Walk(g.transform.Cast<Transform>().Select(t => t.gameObject).Where(c => c.activeInHierarchy).ToList(), parts))
                .FirstOrDefault(g => g != null);
        }

        static GameObject Walk(System.Collections.Generic.List<GameObject> level, string[] parts)
        {
            GameObject hit = null;
            foreach (var part in parts)
            {
                string name = part; int n = 0;
                int b = part.LastIndexOf('[');
                // "Btn[2]" becomes name "Btn" and index 2, the third active sibling of that name.
                // A leading "[" or a non-numeric index leaves the segment as a literal name.
                if (b > 0 && part.EndsWith("]") && int.TryParse(part.Substring(b + 1, part.Length - b - 2), out n)) name = part.Substring(0, b);
                hit = level.Where(g => g.name == name).Skip(n).FirstOrDefault();
                if (hit == null) return null;
                // Only active children are candidates for the next segment, so the indices count
                // active siblings only.
                level = hit.transform.Cast<Transform>().Select(t => t.gameObject).Where(c => c.activeInHierarchy).ToList();
            }
            return hit;
        }

        static System.Collections.Generic.IEnumerable<GameObject> Everything(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform)
                foreach (var g in Everything(c.gameObject)) yield return g;
        }

        /// <summary>Prints the active hierarchy with each UI component's state: this is the screen.</summary>
        public static void Tree(GameObject go, int depth, TextWriter output)
        {
            // Inactive objects and their whole subtrees are left out of the output.
            if (!go.activeSelf) return;
            var sb = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is Transform) continue;
                sb.Append(" [").Append(Describe(c)).Append(']');
            }
            output.WriteLine(sb.ToString());
            foreach (Transform child in go.transform) Tree(child.gameObject, depth + 1, output);
        }

        static string Describe(Component c)
        {
            // Newlines are escaped so each object stays on one output line.
            if (c is Text t) return "Text \"" + t.text.Replace("\n", "\\n") + "\"";
            if (c is InputField f) return "InputField \"" + f.text + "\"";
            if (c is Toggle tg) return "Toggle " + (tg.isOn ? "on" : "off");
            if (c is Slider s) return "Slider " + s.value.ToString(CultureInfo.InvariantCulture);
            if (c is Dropdown d) return "Dropdown " + d.value;
            // The sprite name shows when there is a sprite. The fill shows only below 1, to two
            // decimals, so 0.333 prints as "fill 0.33".
            if (c is Image i) return "Image" + (i.sprite != null ? " " + i.sprite.name : "") + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "");
            if (c is Button b) return "Button" + (b.interactable ? "" : " disabled");
            // Text, Image, Button and the other UI types are matched first, so they print without
            // "disabled" even when turned off. Only the remaining behaviours show it.
            if (c is Behaviour be && !be.enabled) return c.GetType().Name + " disabled";
            return c.GetType().Name;
        }
    }
}
