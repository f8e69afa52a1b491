// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour. Objects live in one world (see Host.cs); a destroyed object compares equal to null,
// as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Destroyed at the end of the frame, or after the delay in seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) return;
            Host.QueueDestroy(obj, t);
        }
        public static void DestroyObject(Object obj, float t = 0f) => Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, null, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Host.Clone(original, position, null, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Host.Clone(original, position, parent, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>()
                .Where(c => !(c is Behaviour b) || b.enabled).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keepOnLoad;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObjectField = this };
            components.Add(transform);
            Host.Register(this);
        }

        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !destroyed && activeSelfField && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfField = value;
            if (wasActive != activeInHierarchy) Host.ActivationChanged(this, activeInHierarchy);
        }


        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObjectField = this;
            components.Add(c);
            if (activeInHierarchy) Host.Wake(c);
            return c;
        }

        /// <summary>As in Unity, a type that is neither a component nor an interface throws.</summary>
        public T GetComponent<T>() => typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsInterface
            ? components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault()
            : throw new ArgumentException("GetComponent requires that the requested component '" + typeof(T).Name + "' derives from MonoBehaviour or Component or is an interface.");
        public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                found.AddRange(g.GetComponents<T>());
                foreach (Transform child in g.transform.children.ToList()) Walk(child.gameObject);
            }
            Walk(this);
            return found.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>Calls the named method on every component of this object that has it, private ones too.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored, so a message that no component receives passes
            // silently even with RequireReceiver. In that case Unity logs an error.
            foreach (var c in components.ToList())
            {
                if (c is Behaviour b && !b.enabled && !(c is MonoBehaviour)) continue;
                Host.CallMethod(c, methodName, value);
            }
        }

        /// <summary>
        /// Matches only the exact name of an active object, unlike Unity, which also accepts a path
        /// of parent and child names joined by slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        /// <summary>
        /// A tag that no object has gives null here, and an empty array below. Unity throws for a
        /// tag not defined in the project's tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal virtual Component Copy() => (Component)MemberwiseClone();
        internal GameObject gameObjectField;
        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        internal Transform parentRaw => _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Transform root => _parent is null ? this : _parent.root;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = _parent is null ? Vector3.one : _parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }
        /// <summary>World position: the parent's position plus the local position under the parent's scale (which flips it).</summary>
        public Vector3 position
        {
            // The parent's rotation plays no part in the world position here; only the parents'
            // scale, negative included, is applied. Unity also rotates the local position by the
            // parent's rotation.
            get => _parent is null ? localPosition : _parent.position + Scale(localPosition, _parent.lossyScale);
            set => localPosition = _parent is null ? value : Unscale(value - _parent.position, _parent.lossyScale);
        }
        /// <summary>
        /// This is the local rotation, with the parents' rotations not combined in, unlike Unity,
        /// whose rotation is the world rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        static Vector3 Scale(Vector3 v, Vector3 s) => new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
        static Vector3 Unscale(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
            if (wasActive != gameObject.activeInHierarchy) Host.ActivationChanged(gameObject, gameObject.activeInHierarchy);
        }
        public void SetAsLastSibling()
        {
            if (_parent is null) return;
            _parent.children.Remove(this);
            _parent.children.Add(this);
        }
        public void Translate(Vector3 translation) => position += translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        /// <summary>
        /// Looks only at direct children by exact name, unlike Unity, which also follows a
        /// slash-separated path down the hierarchy.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy) Host.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float resumeAt;
        internal bool realtime, done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = false;
            c.invokes = new List<Host.PendingInvoke>();
            c.coroutines = new List<Coroutine>();
            return c;
        }
        internal bool awoken, started;
        internal List<Host.PendingInvoke> invokes = new List<Host.PendingInvoke>();
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public void Invoke(string methodName, float time) =>
            invokes.Add(new Host.PendingInvoke { method = methodName, at = Time.time + time, repeat = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Host.PendingInvoke { method = methodName, at = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
        public bool IsInvoking() => invokes.Count > 0;
        public bool IsInvoking(string methodName) => invokes.Exists(i => i.method == methodName);

        /// <summary>Runs the routine to its first yield now, then on later frames as Unity does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine();
            co.stack.Push(routine);
            coroutines.Add(co);
            Host.Step(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.CallMethod(this, methodName, null));
        public void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines) if (c.stack.Contains(routine)) c.done = true; }
        /// <summary>
        /// Does nothing here, so a routine started by name keeps running. Unity stops the
        /// coroutines started by that name on this behaviour.
        /// </summary>
        public void StopCoroutine(string methodName) { }

        public static void print(object message) => Debug.Log(message);
    }
}
