// Stand-in for Unity (UnityEngine.Physics, RaycastHit, Collision, ContactPoint, QueryTriggerInteraction): the queries
// test rays against the world-space bounds (AABB) of the enabled colliders of active objects. Each fixed step, pairs
// whose bounds overlap, one side with a Rigidbody, get OnTriggerEnter/Stay/Exit or OnCollisionEnter/Stay/Exit.
// Nothing is simulated: bodies move only when the scripts move them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider => hitCollider;
        public Transform transform => hitCollider == null ? null : hitCollider.transform;
        public Rigidbody rigidbody => hitCollider == null ? null : hitCollider.attachedRigidbody;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = Cast(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Cast(ray, maxDistance, layerMask, queryTriggerInteraction).Count > 0;

        /// <summary>
        /// Hits come back sorted nearest first here, while Unity's RaycastAll promises no order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Cast(ray, maxDistance, layerMask, queryTriggerInteraction).ToArray();

        internal static IEnumerable<Collider> LiveColliders()
        {
            foreach (GameObject go in EngineLoop.allGameObjects.ToArray())
                if (go.IsLive)
                    foreach (Component c in go.components.ToArray())
                        if (c is Collider col && col.IsLive) yield return col;
        }

        static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
            var hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger) && HitBounds(c, ray, maxDistance, out RaycastHit hit))
                    hits.Add(hit);
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        // Slab test against the collider's world bounds; a ray that starts inside the box doesn't hit it, as in Unity.
        internal static bool HitBounds(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            Bounds b = c.bounds;
            Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float li = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, hi_ = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Mathf.Abs(di) < 1e-8f)
                {
                    if (oi < li || oi > hi_) return false;
                    continue;
                }
                float t1 = (li - oi) / di, t2 = (hi_ - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tEnter) { tEnter = t1; axis = i; }
                if (t2 < tExit) tExit = t2;
            }
            if (axis < 0 || tEnter > tExit || tEnter < 0f || tEnter > maxDistance) return false;
            // The normal is the world axis of the box face entered, e.g. (0, 0, -1) for a ray
            // along +z; Unity gives the surface normal of the real shape, so rotated boxes and
            // capsules differ.
            float s = axis == 0 ? -Mathf.Sign(d.x) : axis == 1 ? -Mathf.Sign(d.y) : -Mathf.Sign(d.z);
            hit = new RaycastHit
            {
                hitCollider = c,
                point = ray.GetPoint(tEnter),
                distance = tEnter,
                normal = new Vector3(axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f),
            };
            return true;
        }

        // ---- trigger and collision messages, once per fixed step ----

        static readonly Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook() => EngineLoop.FixedStep += Step;

        static void Step()
        {
            foreach (GameObject go in EngineLoop.allGameObjects.ToArray())
                if (go.IsLive && go.GetComponent<Rigidbody>() is Rigidbody body) body.Step();
            var colliders = new List<Collider>(LiveColliders());
            List<Rigidbody> bodies = colliders.ConvertAll(c => c.attachedRigidbody);   // looked up once a step: a page's many buttons
            var boxes = new Bounds?[colliders.Count];   // each collider's bounds, once a step
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    // Overlapping boxes count as contact even where the shapes themselves, such as
                    // two capsules' rounded ends, would not touch in Unity.
                    if ((boxes[i] ??= a.bounds).Intersects(boxes[j] ??= b.bounds)) now[(a, b)] = trigger;
                }
            foreach (var pair in now)
                Send(pair.Key.Item1, pair.Key.Item2, pair.Value, touching.ContainsKey(pair.Key) ? "Stay" : "Enter");
            // A pair ends with Exit when its bounds part; one whose collider went away or off ends silently, as in Unity.
            foreach (var pair in touching)
                if (!now.ContainsKey(pair.Key) && pair.Key.Item1.IsLive && pair.Key.Item2.IsLive)
                    Send(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
            touching.Clear();
            foreach (var pair in now) touching[pair.Key] = pair.Value;
        }

        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            Deliver(a, b, trigger, phase);
            if (a.IsLive && b.IsLive) Deliver(b, a, trigger, phase);
        }

        // To the scripts of the collider's object and of its Rigidbody's object (disabled scripts too, as Unity does).
        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            object arg = other;
            if (!trigger)
            {
                Vector3 v = (self.attachedRigidbody?.velocity ?? Vector3.zero) - (other.attachedRigidbody?.velocity ?? Vector3.zero);
                // One contact is made from the boxes: the point of the other's bounds nearest this
                // collider's bounds centre, with the normal from there to that centre; Unity
                // reports the solver's actual contact points, often several.
                Vector3 p = other.ClosestPoint(self.bounds.center);
                var contact = new ContactPoint { point = p, normal = (self.bounds.center - p).normalized, thisCollider = self, otherCollider = other };
                arg = new Collision { collider = other, relativeVelocity = -v, contacts = new[] { contact } };
            }
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            GameObject go = self.gameObject;
            Rigidbody body = self.attachedRigidbody;
            foreach (GameObject target in body != null && body.gameObject != go ? new[] { go, body.gameObject } : new[] { go })
                foreach (Component c in target.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && target.IsLive) EngineLoop.CallWithArgs(mb, message, new[] { arg });
        }
    }
}
