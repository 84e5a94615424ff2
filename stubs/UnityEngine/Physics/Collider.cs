// Stand-in for Unity (UnityEngine.Collider, BoxCollider, CapsuleCollider, Collider2D): shapes kept as state; the
// physics queries and trigger messages (Physics.cs) use their world-space bounds (an axis-aligned box).
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // Half size of the shape in its own space, before the transform's scale and rotation.
        internal abstract Vector3 LocalCenter { get; }
        internal abstract Vector3 LocalExtents { get; }

        public Bounds bounds
        {
            get
            {
                Vector3 c = LocalCenter, e = LocalExtents;
                var b = new Bounds(transform.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }

        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();

        internal bool IsLive => enabled && !destroyed && gameObject != null && gameObject.IsLive;

        /// <summary>
        /// Uses the world bounding box, not the shape as Unity does, so rotated boxes and capsules
        /// give other points.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return IsLive && Physics.HitBounds(this, ray, maxDistance, out hitInfo);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalExtents => size * 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;   // 0 = X, 1 = Y, 2 = Z
        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalExtents
        {
            get
            {
                // Treated as its enclosing box, so a rotated capsule gets looser bounds than
                // Unity's.
                float half = Mathf.Max(height * 0.5f, radius);
                return new Vector3(direction == 0 ? half : radius, direction == 1 ? half : radius, direction == 2 ? half : radius);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }
}
