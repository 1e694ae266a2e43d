// Stand-in for Unity's physics: sphere, capsule and box colliders (boxes axis-aligned), trigger
// enter/exit for overlapping pairs checked each fixed step, OverlapSphere and Raycast with layer
// masks. Rigidbody holds its settings, Collision its contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public bool isTrigger { get; set; }
        internal bool Live => on && !isDestroyed && gameObject.activeInHierarchy;
        internal virtual float Reach => 0f;
        /// <summary>Distance from a point to the shape's surface; zero or less inside.</summary>
        internal virtual float Distance(Vector3 p) => Vector3.Distance(p, transform.position) - Reach;
        public Bounds bounds
        {
            get
            {
                float r = Reach;
                // Bounds here is a cube whose half-side is Reach (half the diagonal for a box, and
                // the larger of radius and half-height for a capsule), whereas Unity gives the
                // shape's own world-space box.
                return new Bounds(Centre, new Vector3(2 * r, 2 * r, 2 * r));
            }
        }
        internal virtual Vector3 Centre => transform.position;
        static float MaxScale(Vector3 s) => Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        internal float Scale => MaxScale(transform.lossyScale);
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override float Reach => radius * Scale;
        internal override float Distance(Vector3 p) => Vector3.Distance(p, Centre) - Reach;
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public Vector3 center { get; set; }
        internal override Vector3 Centre => transform.TransformPoint(center);
        internal override float Reach => Mathf.Max(radius, height / 2f) * Scale;
        internal override float Distance(Vector3 p)
        {
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            axis = transform.TransformDirection(axis).normalized;
            float half = Mathf.Max(0f, height / 2f - radius) * Scale;
            float along = Mathf.Clamp(Vector3.Dot(p - Centre, axis), -half, half);
            return Vector3.Distance(p, Centre + axis * along) - radius * Scale;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        Vector3 Half => Vector3.Scale(size, transform.lossyScale) / 2f;
        internal override float Reach => Half.magnitude;
        internal override float Distance(Vector3 p)
        {
            Vector3 d = p - Centre, h = Half;
            var outside = new Vector3(Mathf.Max(Mathf.Abs(d.x) - Mathf.Abs(h.x), 0f), Mathf.Max(Mathf.Abs(d.y) - Mathf.Abs(h.y), 0f), Mathf.Max(Mathf.Abs(d.z) - Mathf.Abs(h.z), 0f));
            return outside.magnitude;
        }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float angularDrag { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        /// <summary>
        /// AddForce and AddTorque do nothing in this stub, unlike Unity, where they change the
        /// body's motion.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddTorque(Vector3 torque) { }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> All() => Engine.FindObjects(typeof(Collider), false).Cast<Collider>().Where(c => c.Live);

        static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        /// <summary>
        /// For two spheres this test is exact: with radii 1 and 0.5 at 1.4 apart, 1.4 - 1 = 0.4
        /// &lt;= 0.5 and 1.4 - 0.5 = 0.9 &lt;= 1, so they touch. For boxes and capsules it measures
        /// against the bounding Reach, so it can report touching where Unity's exact shape test
        /// would not.
        /// </summary>
        static bool Overlap(Collider a, Collider b) => a.Distance(b.Centre) <= b.Reach && b.Distance(a.Centre) <= a.Reach;

        /// <summary>One fixed step's trigger checks: OnTriggerEnter/Exit on both sides of a pair.</summary>
        internal static void Step()
        {
            Collider[] all = All().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Only a trigger pair is tracked here, with no Rigidbody required on either
                    // side, and this step never sends OnTriggerStay, both unlike Unity.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
                        now.Add(a.instanceId < b.instanceId ? (a, b) : (b, a));
                }
            // As in Unity, a pair whose collider was disabled, deactivated or destroyed gets no exit.
            foreach (var pair in touching.Except(now).ToArray())
            {
                touching.Remove(pair);
                if (pair.Item1.Live && pair.Item2.Live)
                    Message(pair, "OnTriggerExit");
            }
            foreach (var pair in now.Except(touching).ToArray())
            {
                touching.Add(pair);
                if (pair.Item1.Live && pair.Item2.Live)
                    Message(pair, "OnTriggerEnter");
            }
        }

        static void Message((Collider a, Collider b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (!self.isDestroyed && self.gameObject != null)
                    foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
                        if (mb.running)
                            Engine.Send(mb, message, other);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
            => All().Where(c => InMask(c, layerMask) && c.Distance(position) <= radius).ToArray();

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = ~0, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal)
        {
            int n = 0;
            foreach (Collider c in OverlapSphere(position, radius, layerMask))
            {
                if (n == results.Length)
                    break;
                if (query != QueryTriggerInteraction.Ignore || !c.isTrigger)
                    results[n++] = c;
            }
            return n;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = ~0)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in All().Where(c => InMask(c, layerMask)))
            {
                // March along the ray by the distance to the shape until the surface is reached.
                float t = 0f;
                for (int i = 0; i < 64 && t <= best; i++)
                {
                    float d = c.Distance(ray.GetPoint(t));
                    if (d <= 1e-3f)
                    {
                        best = t;
                        // The hit holds only the collider, while Unity also fills in point, normal
                        // and distance.
                        hit = new RaycastHit { collider = c };
                        break;
                    }
                    t += d;
                }
            }
            return hit.collider != null;
        }
    }
}
