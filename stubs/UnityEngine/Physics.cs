// The engine stand-in's physics, without dynamics: colliders have world bounds, rays test them,
// triggers and contacts are sent when bounds start, keep or stop overlapping, and a non-kinematic
// rigidbody moves by its velocity. Wheels keep the values the game sets; the host moves cars.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Material material;
        /// <summary>The collider's box in local space (its centre and size before scale).</summary>
        internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
        public Bounds bounds
        {
            get
            {
                Bounds b = LocalBox;
                Vector3 s = transform.lossyScale;
                Vector3 size = new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), Mathf.Abs(b.size.z * s.z));
                // The world box of the rotated local box.
                Quaternion r = transform.rotation;
                Vector3 e = size / 2, ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
                Vector3 ext = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(transform.TransformPoint(b.center), ext * 2);
            }
        }
        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
        }
        internal bool Live { get { return enabled && !destroyed && gameObject.Live; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        /// <summary>
        /// Sphere bounds are a cube, so rays and overlaps test the cube rather than the sphere.
        /// </summary>
        internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2); } }
    }

    /// <summary>
    /// With no mesh, a MeshCollider is the default unit box scaled by its transform.
    /// </summary>
    public class MeshCollider : Collider { }

    public struct WheelHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float force;
        public float sidewaysSlip;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public float motorTorque, brakeTorque, steerAngle;
        /// <summary>The wheel's turn rate; the host sets it when it moves a car.</summary>
        public float rpm;
        internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * radius * 2); } }
        /// <summary>The collider under the wheel, by a ray down from its centre.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            RaycastHit r;
            if (!Physics.Raycast(transform.TransformPoint(center), -transform.up, out r, radius + suspensionDistance + 0.5f, this)) return false;
            // Only collider, point and normal are filled; force and sidewaysSlip stay zero.
            hit.collider = r.collider; hit.point = r.point; hit.normal = r.normal;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public float mass = 1, drag;
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        /// <summary>The host's part that moves the cars from their wheels (there is no wheel model here), run each frame before bodies move.</summary>
        public static System.Action moveCars;

        static List<Collider> All()
        {
            return Engine.SceneObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.MaxValue, null); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, null); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.MaxValue, null); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, null); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance, null); }

        internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, Collider self)
        {
            hitInfo = new RaycastHit();
            var ray = new Ray(origin, direction);
            float best = float.MaxValue;
            // Triggers are skipped by every raycast, where Unity's default also hits triggers.
            foreach (var c in All())
            {
                // A wheel's ray passes through the colliders of its own body.
                if (c == self || c.isTrigger || c is WheelCollider || (self != null && self.attachedRigidbody != null && c.attachedRigidbody == self.attachedRigidbody)) continue;
                float d;
                if (c.bounds.IntersectRay(ray, out d) && d <= distance && d < best)
                {
                    best = d;
                    // The normal is the reverse of the ray, not the surface normal Unity reports.
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
                }
            }
            return hitInfo.collider != null;
        }

        static void Message(Collider to, string name, object arg)
        {
            if (!to.Live) return;
            Engine.Send(to.gameObject, name, arg);
            var rb = to.attachedRigidbody;
            if (rb && rb.gameObject != to.gameObject) Engine.Send(rb.gameObject, name, arg);
        }

        /// <summary>Moves bodies by their velocity, then sends trigger and contact messages.</summary>
        internal static void Step()
        {
            moveCars?.Invoke();
            // Position moves only by velocity; gravity, drag and mass have no effect, unlike
            // Unity.
            foreach (var rb in Engine.SceneObjects().SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
                if (!rb.isKinematic && rb.velocity.sqrMagnitude > 0) rb.transform.position += rb.velocity * Time.deltaTime;
            var all = All().Where(c => !(c is WheelCollider)).ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            // Only OnCollisionEnter is sent for contacts; OnCollisionStay and OnCollisionExit,
            // which Unity also sends, never are.
            foreach (var p in now)
            {
                bool trigger = p.Key.isTrigger || p.Value.isTrigger;
                bool began = !touching.Contains(p);
                if (trigger)
                {
                    string m = began ? "OnTriggerEnter" : "OnTriggerStay";
                    Message(p.Key, m, p.Value); Message(p.Value, m, p.Key);
                }
                else if (began)
                {
                    Message(p.Key, "OnCollisionEnter", new Collision { collider = p.Value });
                    Message(p.Value, "OnCollisionEnter", new Collision { collider = p.Key });
                }
            }
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
                if (p.Key.isTrigger || p.Value.isTrigger)
                {
                    Message(p.Key, "OnTriggerExit", p.Value); Message(p.Value, "OnTriggerExit", p.Key);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
