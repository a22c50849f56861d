// Stand-in for the Unity engine: yield instructions, Time, Debug, Application, Screen, SystemInfo,
// PlayerPrefs (kept in a file under persistentDataPath), Input, Random and attributes. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Root;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Wait;
        internal float ResumeAt;
        internal int LastStep;
        internal bool Done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        /// <summary>
        /// Always reports done, so a coroutine that yields this never waits; Unity keeps waiting
        /// until waitTime seconds of real time have passed.
        /// </summary>
        public override bool keepWaiting { get { return false; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _p;
        public WaitUntil(Func<bool> predicate) { _p = predicate; }
        public override bool keepWaiting { get { return !_p(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _p;
        public WaitWhile(Func<bool> predicate) { _p = predicate; }
        public override bool keepWaiting { get { return _p(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<float> ProgressSource;
        internal Action Activate;
        float _progress;
        bool _done;
        public bool allowSceneActivation = true;
        public event Action<AsyncOperation> completed;
        public float progress { get { return _progress; } }
        public bool isDone { get { return _done; } }
        internal void Tick()
        {
            if (_done) return;
            // Without a ProgressSource each tick adds 0.3, capped at 0.9, so the ticks give 0.3,
            // 0.6, 0.9 and the third one activates if activation is allowed; Unity follows the
            // real loading instead.
            _progress = ProgressSource != null ? ProgressSource() : Math.Min(0.9f, _progress + 0.3f);
            if (_progress >= 0.9f && allowSceneActivation)
            {
                Activate?.Invoke();
                _progress = 1f; _done = true;
                Host.Operations.Remove(this);
                completed?.Invoke(this);
            }
        }
        internal void Finish()
        {
            _progress = 1f; _done = true;
            Host.Operations.Remove(this);
            completed?.Invoke(this);
        }
    }

    public static class Time
    {
        static readonly Stopwatch _clock = Stopwatch.StartNew();
        static float _time, _last;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 0.3333333f;
        public static float time { get { return _time; } }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This is the same value as time, whereas Unity gives the time at which the last fixed
        /// update began.
        /// </summary>
        public static float fixedTime { get { return _time; } }
        public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }
        internal static void Advance()
        {
            float now = realtimeSinceStartup;
            deltaTime = Math.Min(now - _last, maximumDeltaTime);
            _last = now;
            _time += deltaTime;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public interface ILogger { bool logEnabled { get; set; } void Log(object message); }
    class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public void Log(object message) { Debug.Log(message); }
    }

    public static class Debug
    {
        public static ILogger unityLogger = new Logger();
        /// <summary>Where log lines go; the Player prints them to standard output.</summary>
        public static Action<LogType, string> Sink = (t, s) => Console.WriteLine(s);
        static void Write(LogType t, object m)
        {
            // Errors and exceptions still get through when logEnabled is false; in Unity, turning
            // logEnabled off silences every log type.
            if (!unityLogger.logEnabled && t != LogType.Exception && t != LogType.Error) return;
            Sink(t, (t == LogType.Log ? "" : "[" + t + "] ") + (m == null ? "Null" : m.ToString()));
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        /// <summary>Set by the Player: where data files (Resources/, StreamingAssets/) ship.</summary>
        public static string contentRoot = ".";
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-player");
        public static string streamingAssetsPath { get { return Path.Combine(contentRoot, "StreamingAssets"); } }
        public static string dataPath { get { return contentRoot; } }
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version = "1.0.0";
        public static string identifier = "com.game.client";
        public static int targetFrameRate = 60;
        public static bool runInBackground;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
        public static string loadedLevelName { get { return Host.SceneName; } }
        /// <summary>Set when the program asked to quit; the Player stops then.</summary>
        public static bool quitRequested;
        public static event Action quitting;
        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; quitting?.Invoke(); }
        /// <summary>The page goes to the browser: the player loses focus, and gets it back on the next frame.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
            Host.Broadcast("OnApplicationFocus", false);
            Host.Schedule(0f, () => Host.Broadcast("OnApplicationFocus", true));
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public static class Screen
    {
        public static int sleepTimeout;
        /// <summary>
        /// These are fixed numbers, whereas Unity reports the real screen size.
        /// </summary>
        public static int width = 1334, height = 750;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown;
    }
    public static class SystemInfo
    {
        public static string deviceModel = "Linux stand-in";
        public static string deviceUniqueIdentifier = "standin-" + Environment.MachineName;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> _data;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
        static Dictionary<string, string> Data
        {
            get
            {
                if (_data != null) return _data;
                _data = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) _data[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return _data;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
        /// <summary>Forgets what is cached so the next read comes from the file (the Player sets the folder first).</summary>
        public static void Reload() { _data = null; }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Data.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }
        /// <summary>
        /// Each setter rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string k, string v) { Data[k] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v; int r;
            return Data.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? r : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v; float r;
            return Data.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out r) ? r : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        /// <summary>
        /// Values are stored as untyped text, so GetString returns an int or float saved under the
        /// key, and GetInt reads a numeric string; Unity returns the default for a key of another
        /// type.
        /// </summary>
        public static string GetString(string key, string defaultValue) { string v; return Data.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
    }

    public static class Random
    {
        static System.Random _r = new System.Random();
        public static float value { get { return (float)_r.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : _r.Next(min, max); }
        /// <summary>
        /// NextDouble is below 1, so max itself is never returned; Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)_r.NextDouble() * (max - min); }
        public static Vector2 insideUnitCircle { get { var a = Range(0f, 6.2831853f); var r = (float)Math.Sqrt(value); return new Vector2((float)Math.Cos(a) * r, (float)Math.Sin(a) * r); } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] Types;
        public RequireComponent(Type t) { Types = new[] { t }; }
        public RequireComponent(Type a, Type b) { Types = new[] { a, b }; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } public AddComponentMenu(string menu, int order) { } }
}

namespace UnityEngine.Serialization
{
}
