// Stand-in for the Unity engine's scene management: a scene is a name; loading one destroys the roots not kept
// with DontDestroyOnLoad and asks the Player's scene table (Host.SceneBuilder) for the scene's entry objects.
using System;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string _name;
        public string name { get { return _name; } }
        public string path { get { return "Assets/Scenes/" + _name + ".unity"; } }
        public int buildIndex { get { return -1; } }
        public bool isLoaded { get { return _name != null; } }
        public bool IsValid() { return _name != null; }
        public int rootCount { get { return Host.Roots.Count(); } }
        public GameObject[] GetRootGameObjects() { return Host.Roots.ToArray(); }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;
        public static int sceneCount { get { return 1; } }

        public static Scene GetActiveScene() { return new Scene { _name = Host.SceneName }; }
        public static Scene GetSceneByName(string name) { return name == Host.SceneName ? GetActiveScene() : new Scene(); }
        public static Scene GetSceneAt(int index) { return GetActiveScene(); }
        public static bool SetActiveScene(Scene scene) { return true; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.PendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { throw new ArgumentException("Scenes are loaded by name in this player"); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            op.Activate = () => Host.LoadSceneNow(sceneName);
            Host.Operations.Add(op);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { var op = new AsyncOperation(); op.Finish(); return op; }

        internal static void RaiseLoaded(string name)
        {
            var s = new Scene { _name = name };
            activeSceneChanged?.Invoke(new Scene(), s);
            sceneLoaded?.Invoke(s, LoadSceneMode.Single);
        }
    }
}
