// Stand-in for the Unity engine's services: time, input, debug log, attributes, resources, application
// paths, screen and quality settings, cameras, renderers and the small asset types the scripts hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float _deltaTime;
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>In FixedUpdate the fixed step, else the frame's scaled time.</summary>
        public static float deltaTime { get => Host.inFixedStep ? fixedDeltaTime : _deltaTime; internal set => _deltaTime = value; }
        internal static void Reset() { time = fixedTime = unscaledTime = _deltaTime = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    /// <summary>The input device: the host holds buttons, keys and axes; a press reads as "down" only in the frame that follows it.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), keysHeld = new HashSet<string>(), keysDown = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> releaseAfterFrame = new HashSet<string>();

        /// <summary>
        /// An axis that was never set reads 0 and an unknown button reads false here, unlike Unity,
        /// which throws an ArgumentException for an axis or button not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetKeyDown(string key) => keysDown.Contains(key);

        /// <summary>Host: holds a button down (GetButtonDown is true in the next frame only).</summary>
        public static void Press(string button) { if (held.Add(button)) down.Add(button); }
        public static void Release(string button) => held.Remove(button);
        /// <summary>Host: presses a button for one frame and lets it go.</summary>
        public static void Tap(string button) { Press(button); releaseAfterFrame.Add(button); }
        public static void PressKey(string key) { if (keysHeld.Add(key)) keysDown.Add(key); }
        public static void ReleaseKey(string key) => keysHeld.Remove(key);
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame()
        {
            down.Clear(); keysDown.Clear();
            foreach (var b in releaseAfterFrame) held.Remove(b);
            releaseAfterFrame.Clear();
        }
        internal static void Reset() { held.Clear(); down.Clear(); keysHeld.Clear(); keysDown.Clear(); axes.Clear(); releaseAfterFrame.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Both DrawLine overloads do nothing here, unlike Unity, which draws the line in the Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { public MultilineAttribute(int lines = 3) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>Text data, as Unity imports a .txt or .json file.</summary>
    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; name = ""; }
        public string text { get; }
        public override string ToString() => text;
    }

    /// <summary>Loads data shipped in a Resources folder beside the game assembly, by path without extension.</summary>
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            // Only a TextAsset can be loaded here; any other type gives null, unlike Unity, which
            // also loads sprites, prefabs, audio and other assets.
            if (file == null || typeof(T) != typeof(TextAsset)) return null;
            return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public static class Application
    {
        static string dataPath;
        /// <summary>A folder of the game's own; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }
        internal static void ResetPaths() => dataPath ??= Path.Combine(Path.GetTempPath(), "game-persistent-data");
        static Application() => ResetPaths();
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    public static class Screen
    {
        /// <summary>
        /// The display modes are this fixed list of three, unlike Unity, which reports the modes
        /// the monitor supports.
        /// </summary>
        static readonly Resolution[] modes =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        public static Resolution[] resolutions => (Resolution[])modes.Clone();
        public static Resolution currentResolution { get; private set; } = modes[2];
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
        {
            currentResolution = new Resolution { width = width, height = height, refreshRate = preferredRefreshRate > 0 ? preferredRefreshRate : currentResolution.refreshRate };
            fullScreen = fullscreen;
        }
        internal static void Reset() { currentResolution = modes[2]; fullScreen = true; }
    }

    public static class QualitySettings
    {
        static int level = 2;
        /// <summary>
        /// The four level names are fixed here, unlike Unity, which takes them from the project's
        /// quality settings.
        /// </summary>
        public static string[] names => new[] { "Low", "Medium", "High", "Ultra" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, names.Length - 1);
        internal static void Reset() => level = 2;
    }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float seconds) => this.seconds = seconds; }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps from 0 to 1 when the operation is done, unlike Unity, which reports
        /// values in between while loading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class GUILayout
    {
        /// <summary>No IMGUI events reach the stand-in, so no button is ever clicked.</summary>
        public static bool Button(string text, params object[] options) => false;
    }
}
