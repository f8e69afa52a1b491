// Stand-in for the Unity engine's 2D physics: Rigidbody2D integrates velocity and gravity each fixed
// step; colliders are boxes that Physics2D.Linecast tests. There is no collision detection: the host
// delivers trigger and collision messages itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;
        public bool simulated = true;
        public RigidbodyType2D bodyType;
        bool sleeping;

        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            sleeping = false;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
        public void Sleep() { sleeping = true; velocity = Vector2.zero; }
        public bool IsSleeping() => sleeping;

        internal void Step(float dt)
        {
            if (!simulated || sleeping) return;
            // Unlike Unity, where a Static body never moves, a Static body here still moves by its
            // velocity each step; only the gravity term is skipped.
            if (!isKinematic && bodyType == RigidbodyType2D.Dynamic) velocity += Physics2D.gravity * gravityScale * dt;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    /// <summary>An axis-aligned box of the given size around the object's position plus offset.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal bool Hit(Vector2 a, Vector2 b, out float t)
        {
            Vector2 c = (Vector2)transform.position + offset, half = size / 2;
            float t0 = 0, t1 = 1;
            t = 0;
            float[] d = { b.x - a.x, b.y - a.y }, p = { a.x, a.y }, lo = { c.x - half.x, c.y - half.y }, hi = { c.x + half.x, c.y + half.y };
            for (int i = 0; i < 2; i++)
            {
                if (System.Math.Abs(d[i]) < 1e-7f) { if (p[i] < lo[i] || p[i] > hi[i]) return false; continue; }
                float u0 = (lo[i] - p[i]) / d[i], u1 = (hi[i] - p[i]) / d[i];
                if (u0 > u1) (u0, u1) = (u1, u0);
                t0 = System.Math.Max(t0, u0); t1 = System.Math.Min(t1, u1);
                if (t0 > t1) return false;
            }
            t = t0;
            return true;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Collision2D(Collider2D collider) => this.collider = collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct Ray2D
    {
        public Vector2 origin, direction;
        public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct LayerMask
    {
        /// <summary>Layer names, by number, as the project's settings would list them.</summary>
        public static readonly List<string> Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>
        /// Unlike Unity, which gives -1 for a name that has no layer, this stub appends an unknown
        /// non-empty name to Names and returns its new index, so later calls with that name return
        /// the same index.
        /// </summary>
        public static int NameToLayer(string name)
        {
            int i = Names.IndexOf(name);
            if (i < 0 && name != "") { Names.Add(name); i = Names.Count - 1; }
            return i;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly List<(Collider2D, Collider2D)> ignored = new List<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            ignored.RemoveAll(p => p == (a, b) || p == (b, a));
            if (ignore) ignored.Add((a, b));
        }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains((a, b)) || ignored.Contains((b, a));

        /// <summary>The nearest enabled box collider of the asked layers that the segment from start to end crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = default;
            float bestT = float.MaxValue;
            // Only BoxCollider2D is tested here, while Unity's Linecast also hits circle, polygon
            // and the other 2D collider types.
            foreach (var box in Host.Live<BoxCollider2D>())
            {
                if ((layerMask & 1 << box.gameObject.layer) == 0 || !box.Hit(start, end, out float t) || t >= bestT) continue;
                bestT = t;
                best = new RaycastHit2D { collider = box };
            }
            return best;
        }
    }
}
