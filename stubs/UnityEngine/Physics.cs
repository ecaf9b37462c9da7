// Stand-in for the Unity engine: colliders, rigidbodies, raycasts and trigger/collision messages over world bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider?.transform; } }
    }

    /// <summary>
    /// This collision carries only the other collider, while Unity's also gives contact points,
    /// relative velocity and the other rigidbody.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public class Collider : Component
    {
        bool enabledField = true;
        public bool enabled { get { return enabledField; } set { enabledField = value; } }
        public bool isTrigger;

        public virtual Bounds bounds { get { return WorldBox(Vector3.zero, Vector3.one); } }

        // World-space box around a local box (center, size) of this object's transform.
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            Bounds b = new Bounds(transform.TransformPoint(center - h), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
            return b;
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentField)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        internal bool Live { get { return enabledField && !destroyed && gameObject.activeInHierarchy; } }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default(RaycastHit);
            // The test uses the axis-aligned world bounds, so a rotated box is hit anywhere inside
            // its enclosing box, unlike Unity, which tests the collider's actual shape.
            if (!Physics.HitBox(bounds, ray, out float d) || d > distance) return false;
            hitInfo = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
        public override Bounds bounds { get { return WorldBox(center, size); } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;

        public Vector3 position { get { return transform.position; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Force, Impulse and Acceleration all add force times the fixed step over mass here,
            // whereas Unity adds force over mass for Impulse and force times the fixed step for
            // Acceleration.
            if (!isKinematic) velocity += mode == ForceMode.VelocityChange ? force : force * (Time.fixedDeltaTime / mass);
        }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (!isKinematic) angularVelocity += mode == ForceMode.VelocityChange ? torque : torque * (Time.fixedDeltaTime / mass);
        }
        public void MovePosition(Vector3 position) { transform.position = position; }
        // Nothing moves a body by itself here, so none falls asleep.
        public bool IsSleeping() { return false; }
    }

    public static class Physics
    {
        // Every layer but Ignore Raycast (2).
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            RaycastHit[] hits = RaycastAll(ray);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, out RaycastHit h, distance)) hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        static List<Collider> LiveColliders()
        {
            var r = new List<Collider>();
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Collider col && col.Live) r.Add(col);
            return r;
        }

        // Slab test of a ray against an axis-aligned box; a ray starting inside does not hit (as Unity's one-sided faces).
        internal static bool HitBox(Bounds b, Ray ray, out float dist)
        {
            dist = 0f;
            Vector3 o = ray.origin, d = ray.direction, min = b.min, max = b.max;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = o[i], di = d[i];
                if (Math.Abs(di) < 1e-9f)
                {
                    if (oi < min[i] || oi > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - oi) / di, t2 = (max[i] - oi) / di;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0f) return false;
            dist = tmin;
            return true;
        }

        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static void Reset() { contacts.Clear(); }

        // Once a frame: Enter/Stay/Exit when a collider with a rigidbody overlaps another collider's world bounds.
        internal static void SendContactMessages()
        {
            List<Collider> all = LiveColliders();
            var rbs = new Rigidbody[all.Count];
            var boxes = new Bounds[all.Count];
            for (int i = 0; i < all.Count; i++) { rbs[i] = all[i].attachedRigidbody; boxes[i] = all[i].bounds; }
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = rbs[i], rb = rbs[j];
                    if (ra == null && rb == null) continue;
                    if (ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    // Overlap only raises messages here: the bodies are not pushed apart or
                    // stopped, unlike Unity, where non-trigger colliders block each other.
                    if (boxes[i].Intersects(boxes[j])) now[(a, b)] = trigger;
                }
            var messages = new List<(Collider, Collider, bool, string)>();
            foreach (var p in now)
                messages.Add((p.Key.Item1, p.Key.Item2, p.Value, contacts.ContainsKey(p.Key) ? "Stay" : "Enter"));
            foreach (var p in contacts)
                if (!now.ContainsKey(p.Key) && p.Key.Item1.Live && p.Key.Item2.Live)
                    messages.Add((p.Key.Item1, p.Key.Item2, p.Value, "Exit"));
            contacts = now;
            foreach (var m in messages)
            {
                Send(m.Item1, m.Item2, m.Item3, m.Item4);
                Send(m.Item2, m.Item1, m.Item3, m.Item4);
            }
        }

        static void Send(Collider self, Collider other, bool trigger, string phase)
        {
            if (!self.Live) return;
            object arg = trigger ? (object)other : new Collision { collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) mb.CallMessage(message, arg, true);
        }
    }
}
