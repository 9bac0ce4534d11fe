// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public struct LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table instead of the project settings; blank slots
        /// match no name, and an unknown name gives -1, as in Unity.
        /// </summary>
        private static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Interactables" };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Layers, layerName);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Transform transform
        {
            get
            {
                var rb = rigidbody;
                return rb != null ? rb.transform : collider != null ? collider.transform : null;
            }
        }
    }

    public class Collider : Component
    {
        [SerializeField] private bool _enabled = true;
        public bool isTrigger;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal bool Live { get { return this != null && _enabled && gameObject.activeInHierarchy; } }

        internal static float[] V(Vector3 v) { return new[] { v.x, v.y, v.z }; }

        internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
        {
            float[] min = { float.MaxValue, float.MaxValue, float.MaxValue }, max = { float.MinValue, float.MinValue, float.MinValue };
            for (int i = 0; i < 8; i++)
            {
                var p = V(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) * 0.5f));
                for (int k = 0; k < 3; k++) { min[k] = Mathf.Min(min[k], p[k]); max[k] = Mathf.Max(max[k], p[k]); }
            }
            var lo = new Vector3(min[0], min[1], min[2]);
            var hi = new Vector3(max[0], max[1], max[2]);
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }

        // Distance along a unit ray to the entry point; false when missed or when the origin is inside.
        internal virtual bool Intersect(Vector3 origin, Vector3 direction, out float dist, out Vector3 normal)
        {
            // This base test hits the collider's world axis-aligned bounds, so a box or capsule is
            // hit on that box: larger than a rotated box, and square where a capsule is round.
            // Unity tests the collider's real shape.
            var b = bounds;
            float[] min = V(b.min), max = V(b.max), o = V(origin), d = V(direction), n = new float[3];
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = 0;
            dist = 0f;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
            }
            if (tmin > tmax || tmin < 0f) return false;
            dist = tmin;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            normal = new Vector3(n[0], n[1], n[2]);
            return true;
        }

        internal virtual Vector3 ClosestTo(Vector3 p)
        {
            var b = bounds;
            Vector3 lo = b.min, hi = b.max;
            return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius
        {
            get
            {
                var t = transform;
                Vector3 c = t.TransformPoint(Vector3.zero);
                float s = Mathf.Max((t.TransformPoint(new Vector3(1f, 0f, 0f)) - c).magnitude, (t.TransformPoint(new Vector3(0f, 1f, 0f)) - c).magnitude);
                return radius * Mathf.Max(s, (t.TransformPoint(new Vector3(0f, 0f, 1f)) - c).magnitude);
            }
        }

        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f); } }

        internal override bool Intersect(Vector3 o, Vector3 d, out float dist, out Vector3 normal)
        {
            Vector3 c = WorldCenter, oc = o - c;
            float r = WorldRadius, b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - r * r;
            dist = 0f; normal = Vector3.zero;
            if (q < 0f) return false;
            float disc = b * b - q;
            if (disc < 0f || b > 0f) return false;
            dist = -b - Mathf.Sqrt(disc);
            normal = (o + d * dist - c).normalized;
            return true;
        }

        internal override Vector3 ClosestTo(Vector3 p)
        {
            Vector3 c = WorldCenter, v = p - c;
            float r = WorldRadius;
            return v.sqrMagnitude <= r * r ? p : c + v.normalized * r;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return BoxBounds(transform, center, size); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;

        public override Bounds bounds
        {
            get
            {
                float d = radius * 2f, h = Mathf.Max(height, d);
                return BoxBounds(transform, center, new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f;
        public bool useGravity = true, isKinematic, detectCollisions = true;

        [NonSerialized] private Vector3? _movePosition;
        [NonSerialized] private Quaternion? _moveRotation;

        public void MovePosition(Vector3 position) { _movePosition = position; }
        public void MoveRotation(Quaternion rot) { _moveRotation = rot; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        /// <summary>
        /// Rigidbodies only apply velocity and gravity here, with no drag, no collision response
        /// and no OnCollision messages, so bodies pass through colliders, unlike in Unity.
        /// </summary>
        internal void Step(float dt)
        {
            if (_movePosition.HasValue) { transform.position = _movePosition.Value; _movePosition = null; }
            if (_moveRotation.HasValue) { transform.rotation = _moveRotation.Value; _moveRotation = null; }
            if (isKinematic) return;
            if (useGravity) velocity += Physics.Gravity * dt;
            transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * 57.29578f, angularVelocity / w) * transform.rotation;
        }
    }

    public static partial class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;
        /// <summary>
        /// Gravity is fixed here; in Unity it comes from Physics.gravity, which scripts and
        /// settings can change.
        /// </summary>
        internal static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

        private static Dictionary<long, Collider[]> _touching = new Dictionary<long, Collider[]>();

        internal static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var go in Engine.AllGameObjects)
                if (go.activeInHierarchy)
                    foreach (var c in go.GetComponents<Collider>())
                        if (c.enabled) list.Add(c);
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 o = ray.origin, d = ray.direction.normalized;
            bool found = false;
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float dist; Vector3 n;
                if (!c.Intersect(o, d, out dist, out n) || dist > maxDistance || (found && dist >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = o + d * dist, normal = n, distance = dist, collider = c };
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var hits = new List<Collider>();
            // A collider counts as inside the sphere when its closest point does; that point lies
            // on the axis-aligned bounds unless the collider is a sphere, so rotated boxes and
            // capsules are caught farther out than in Unity.
            foreach (var c in LiveColliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && (c.ClosestTo(position) - position).sqrMagnitude <= radius * radius)
                    hits.Add(c);
            return hits.ToArray();
        }

        private static bool Overlap(Collider a, Collider b)
        {
            var sa = a as SphereCollider;
            var sb = b as SphereCollider;
            if (sa != null || sb != null)
            {
                var s = sa ?? sb;
                var other = sa != null ? b : a;
                Vector3 c = s.WorldCenter;
                float r = s.WorldRadius;
                return (other.ClosestTo(c) - c).sqrMagnitude <= r * r;
            }
            // A pair with no sphere is compared by axis-aligned bounds only, so rotated boxes
            // touch earlier than in Unity.
            Bounds x = a.bounds, y = b.bounds;
            float[] xl = Collider.V(x.min), xh = Collider.V(x.max), yl = Collider.V(y.min), yh = Collider.V(y.max);
            for (int i = 0; i < 3; i++)
                if (xl[i] > yh[i] || yl[i] > xh[i]) return false;
            return true;
        }

        // After each fixed step's FixedUpdate: moves the rigidbodies, then sends trigger enter/exit.
        static partial void OnFixedStep()
        {
            // Only OnTriggerEnter and OnTriggerExit are sent, when a pair starts or stops
            // touching; Unity also sends OnTriggerStay every step while a pair keeps touching.
            float dt = Time.fixedDeltaTime;
            var bodies = new List<Rigidbody>();
            foreach (var go in Engine.AllGameObjects)
                if (go.activeInHierarchy) bodies.AddRange(go.GetComponents<Rigidbody>());
            foreach (var rb in bodies) if (rb != null) rb.Step(dt);

            var all = LiveColliders();
            var now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra != null && ra == rb) continue;
                    if (ra != null && !ra.detectCollisions || rb != null && !rb.detectCollisions) continue;
                    if (!Overlap(a, b)) continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    now[ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia] = new[] { a, b };
                }
            var old = _touching;
            _touching = now;
            foreach (var kv in now)
                if (!old.ContainsKey(kv.Key)) SendPair(kv.Value, "OnTriggerEnter");
            foreach (var kv in old)
                if (!now.ContainsKey(kv.Key) && kv.Value[0].Live && kv.Value[1].Live) SendPair(kv.Value, "OnTriggerExit");
        }

        private static void SendPair(Collider[] pair, string message)
        {
            Send(pair[0], message, pair[1]);
            Send(pair[1], message, pair[0]);
        }

        private static void Send(Collider self, string message, Collider other)
        {
            if (self == null) return;
            var go = self.gameObject;
            Engine.SendMessageTo(go, message, other);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) Engine.SendMessageTo(rb.gameObject, message, other);
        }
    }
}
