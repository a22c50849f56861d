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
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return new Scene { _name = Host.SceneName }; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.PendingScene = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            op.Activate = () => Host.LoadSceneNow(sceneName);
            Host.Operations.Add(op);
            return op;
        }

        internal static void RaiseLoaded(string name)
        {
            var s = new Scene { _name = name };
            activeSceneChanged?.Invoke(new Scene(), s);
            sceneLoaded?.Invoke(s, LoadSceneMode.Single);
        }
    }
}
