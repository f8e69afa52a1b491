// The stand-in engine's own host part (not a Unity name): it holds the world of objects and runs
// the player loop as Unity orders it. The example and the tests use it to reset the world, press
// input and run frames or seconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedAccumulator;
        internal static bool inFixedStep;

        /// <summary>Exceptions thrown by the game's methods: logged and passed over, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal class PendingInvoke { public string method; public float at; public float repeat; }

        /// <summary>Empties the world and sets time, input, scenes and settings back to a fresh start.</summary>
        public static void Reset()
        {
            Objects.Clear();
            loading = false;
            toDestroy.Clear();
            Errors.Clear();
            fixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            Application.ResetPaths();
            QualitySettings.Reset();
            Screen.Reset();
        }

        public static GameObject[] AllObjects => Objects.ToArray();

        /// <summary>Runs one frame: fixed steps due, Start, Update, invokes and coroutines, animators, LateUpdate, OnGUI, destroys, loads.</summary>
        public static void Frame()
        {
            float dt = FrameTime * Time.timeScale;
            Time.frameCount++;
            Time.unscaledTime += FrameTime;
            fixedAccumulator += dt;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.time = Time.fixedTime;
                inFixedStep = true;
                CallStarts();
                Each("FixedUpdate");
                foreach (var body in Live<Rigidbody2D>()) body.Step(Time.fixedDeltaTime);
                inFixedStep = false;
            }
            Time.time = Time.fixedTime + fixedAccumulator;
            Time.deltaTime = dt;
            CallStarts();
            Each("Update");
            RunInvokes();
            RunCoroutines();
            foreach (var animator in Live<Animator>()) animator.Advance(dt);
            Each("LateUpdate");
            Each("OnGUI");
            RunDestroys();
            SceneManagement.SceneManager.RunPendingLoads();
            Input.EndFrame();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames for the given seconds of real (unscaled) time.</summary>
        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 1e-3));

        /// <summary>Runs frames until the condition holds, at most the given seconds; answers whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
        {
            for (int i = 0; i < maxSeconds / FrameTime; i++) { if (condition()) return true; Frame(); }
            return condition();
        }

        internal static IEnumerable<T> Live<T>() =>
            Objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<T>()
                .Where(c => !(c is Behaviour b) || b.enabled);

        static IEnumerable<MonoBehaviour> Running() => Live<MonoBehaviour>().Where(m => !m.destroyed && m.awoken);

        static void CallStarts()
        {
            foreach (var m in Running().Where(m => !m.started).ToList())
            {
                m.started = true;
                CallMethod(m, "Start", null);
            }
        }

        static void Each(string method)
        {
            foreach (var m in Running().ToList())
                if (m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) CallMethod(m, method, null);
        }

        static void RunInvokes()
        {
            foreach (var m in Objects.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().ToList())
            {
                foreach (var inv in m.invokes.ToList())
                {
                    if (m.destroyed || inv.at > Time.time + 1e-4f || !m.invokes.Contains(inv)) continue;
                    if (inv.repeat > 0) inv.at += inv.repeat; else m.invokes.Remove(inv);
                    CallMethod(m, inv.method, null);
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (var m in Running().ToList())
            {
                foreach (var co in m.coroutines.ToList())
                {
                    if (co.done) continue;
                    if (co.waiting is AsyncOperation op && !op.isDone) continue;
                    if (co.resumeAt > (co.realtime ? Time.unscaledTime : Time.time) + 1e-4f) continue;
                    Step(co);
                }
                m.coroutines.RemoveAll(c => c.done);
            }
        }

        /// <summary>Runs a coroutine to its next yield, entering nested routines.</summary>
        internal static void Step(Coroutine co)
        {
            co.waiting = null; co.resumeAt = 0; co.realtime = false;
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; return;
                    case WaitForSecondsRealtime r: co.resumeAt = Time.unscaledTime + r.seconds; co.realtime = true; return;
                    case AsyncOperation op: co.waiting = op; return;
                    default: return;
                }
            }
            co.done = true;
        }

        internal static void Register(GameObject go) => Objects.Add(go);

        /// <summary>Makes an object tree a prefab, as an asset is: out of the world, so it neither runs nor is found; Instantiate copies it in.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var g in Tree(go)) Objects.Remove(g);
            return go;
        }

        static bool loading;
        /// <summary>Builds a scene's objects as Unity loads them: the fields are all set before any Awake runs.</summary>
        public static void Load(Action build)
        {
            bool outer = !loading;
            loading = true;
            try { build(); }
            finally { if (outer) loading = false; }
            if (!outer) return;
            foreach (var c in Objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList())) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (loading || !(c is MonoBehaviour m) || m.awoken || m.destroyed) return;
            m.awoken = true;
            CallMethod(m, "Awake", null);
            if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) CallMethod(m, "OnEnable", null);
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (var g in Tree(go).ToList())
            {
                if (active && !g.activeInHierarchy) continue;
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active) { if (!m.awoken) Wake(m); else if (m.enabled) CallMethod(m, "OnEnable", null); }
                    else if (m.awoken && m.enabled) { m.coroutines.Clear(); CallMethod(m, "OnDisable", null); }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour m)) return;
            if (!m.awoken) { Wake(m); return; }
            CallMethod(m, enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void QueueDestroy(Object obj, float delay) => toDestroy.Add((obj, Time.time + delay));

        static void RunDestroys()
        {
            foreach (var entry in toDestroy.ToList())
            {
                if (entry.at > Time.time + 1e-4f) continue;
                toDestroy.Remove(entry);
                DestroyNow(entry.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in Tree(go).Reverse().ToList())
                {
                    foreach (var c in g.components.ToList()) DestroyComponent(c, g.activeInHierarchy);
                    g.destroyed = true;
                    Objects.Remove(g);
                }
                go.transform.parentRaw?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform)) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour m && m.awoken)
            {
                if (active && m.enabled) CallMethod(m, "OnDisable", null);
                CallMethod(m, "OnDestroy", null);
                m.invokes.Clear(); m.coroutines.Clear();
            }
            c.destroyed = true;
        }

        /// <summary>Copies an object tree, pointing references inside the tree at the copies; Awake and OnEnable run on the copy.</summary>
        internal static Object Clone(Object original, Vector3? position, Transform parent, Quaternion? rotation = null)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>()) Relink(c, map);
            if (parent != null) copy.transform.SetParent(parent, position.HasValue);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy)
                foreach (var g in Tree(copy).ToList()) foreach (var c in g.components.ToList()) Wake(c);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfField = source.activeSelfField;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = c.Copy();
                clone.gameObjectField = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToList())
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] arr && f.FieldType.IsArray)
                    {
                        var copyArr = (Object[])arr.Clone();
                        for (int i = 0; i < copyArr.Length; i++)
                            if (copyArr[i] is Object e && map.TryGetValue(e, out var m)) copyArr[i] = m;
                        f.SetValue(c, copyArr);
                    }
                }
        }

        /// <summary>Calls a method by name on a component, private ones and those of base classes too.</summary>
        internal static object CallMethod(object target, string name, object arg)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out var mi))
            {
                for (Type t = type; t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                        .OrderBy(x => arg == null ? x.GetParameters().Length : 1 - x.GetParameters().Length).FirstOrDefault();
                methods[(type, name)] = mi;
            }
            if (mi == null) return null;
            try { return mi.Invoke(target, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }
    }
}
