// Stand-in for the Unity engine's scene manager. A load runs at the end of the frame it was asked in:
// Single mode destroys every object not kept by DontDestroyOnLoad, sets the active scene and raises
// sceneLoaded, the host's hook to build the scene's objects; Additive keeps the objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        /// <summary>Every scene loaded since the last reset, in order.</summary>
        public static readonly List<string> Loaded = new List<string>();
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            pending.Add((sceneName, mode, op));
            return op;
        }

        internal static void RunPendingLoads()
        {
            foreach (var (name, mode, op) in pending.ToList())
            {
                pending.RemoveAt(0);
                var scene = new Scene { name = name };
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var go in Host.Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Host.DestroyNow(go);
                    active = scene;
                }
                Loaded.Add(name);
                Debug.Log("Scene loaded: " + name + " (" + mode + ")");
                Host.Load(() => sceneLoaded?.Invoke(scene, mode));
                op.isDone = true;
            }
        }

        internal static void Reset()
        {
            active = new Scene { name = "" };
            pending.Clear();
            Loaded.Clear();
            sceneLoaded = null;
        }
    }
}
