// Stand-in for the Unity engine's physics: axis-aligned box colliders, raycasts, overlap tests,
// trigger and collision messages, and rigidbodies that move by their velocity, slowed by their
// drag (no gravity).
// Not Unity's code: a plain replacement written from the calls this project makes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
        public float drag, angularDrag, mass = 1f;
        public RigidbodyConstraints constraints;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        /// <summary>Changes the velocity away from the explosion, falling off with distance.</summary>
        public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier = 0)
        {
            Vector3 d = position - explosionPosition;
            float dist = d.magnitude;
            if (radius > 0 && dist > radius) return;
            float falloff = radius > 0 ? 1 - dist / radius : 1;
            Vector3 dir = dist > 1e-4f ? d / dist : Vector3.up;
            // upwardsModifier is never read and kinematic bodies still gain velocity here, unlike
            // Unity, which lifts the apparent explosion point by that modifier and gives kinematic
            // bodies no force.
            velocity += dir * (force * falloff / mass * Time.fixedDeltaTime);
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
        internal abstract Vector3 Size { get; }
        public Vector3 center;
        internal (Vector3 min, Vector3 max) Box
        {
            get
            {
                // Sphere and capsule colliders are treated as axis-aligned boxes and rotation
                // moves only the center, unlike Unity, which uses the round shapes and turns boxes
                // with the transform.
                Vector3 s = Vector3.Scale(Size, transform.lossyScale);
                Vector3 c = transform.position + transform.rotation * center;
                Vector3 h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
                return (c - h, c + h);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Size => Vector3.one * (radius * 2);
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Size => new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders(int mask) => Engine.SceneObjects()
            .Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
            .SelectMany(g => g.m_Components.OfType<Collider>()).Where(c => c.enabled);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        /// <summary>The nearest collider the ray enters; a collider that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hit = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders(layerMask))
            {
                var (min, max) = c.Box;
                float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
                int axis = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-8f) { miss = origin[i] < min[i] || origin[i] > max[i]; continue; }
                    float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tNear) { tNear = t1; axis = i; }
                    tFar = Math.Min(tFar, t2);
                    miss = tNear > tFar;
                }
                if (miss || tNear < 0 || tNear > best) continue;
                best = tNear;
                Vector3 n = Vector3.zero;
                if (axis == 0) n.x = -Math.Sign(dir.x); else if (axis == 1) n.y = -Math.Sign(dir.y); else n.z = -Math.Sign(dir.z);
                hit = new RaycastHit { collider = c, distance = tNear, point = origin + dir * tNear, normal = n };
            }
            return hit.collider is not null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0) =>
            Colliders(layerMask).Where(c =>
            {
                var (min, max) = c.Box;
                Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return (p - position).magnitude <= radius;
            }).ToArray();

        static bool Overlap(Collider a, Collider b)
        {
            var (amin, amax) = a.Box;
            var (bmin, bmax) = b.Box;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        /// <summary>One physics step: bodies move by their velocity, then contact messages are sent.</summary>
        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<Rigidbody>()).ToList())
                if (!rb.isKinematic && rb.constraints != RigidbodyConstraints.FreezeAll && rb.velocity != Vector3.zero)
                {
                    // No gravity, no push-apart on contact, and of the constraints only FreezeAll
                    // stops movement; Unity applies gravity when useGravity is set, separates
                    // overlapping solid colliders and honors each frozen axis.
                    rb.position += rb.velocity * Time.fixedDeltaTime;
                    rb.velocity *= Mathf.Clamp01(1 - rb.drag * Time.fixedDeltaTime);
                }

            var all = Colliders(~0).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra is null && rb is null) || (ra is not null && ReferenceEquals(ra, rb)) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool fresh = !contacts.Contains((a, b));
                    if (trigger) { Send(a, b, fresh ? "OnTriggerEnter" : "OnTriggerStay", false); }
                    else if (fresh) Send(a, b, "OnCollisionEnter", true);
                }
            // Collision pairs get neither Stay nor Exit messages here, while Unity also sends
            // OnCollisionStay and OnCollisionExit.
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
                if (a && b && (a.isTrigger || b.isTrigger)) Send(a, b, "OnTriggerExit", false);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send(Collider a, Collider b, string message, bool collision)
        {
            SendTo(a, b, message, collision);
            SendTo(b, a, message, collision);
        }

        static void SendTo(Collider self, Collider other, string message, bool collision)
        {
            object arg = collision ? new Collision { collider = other } : (object)other;
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body is not null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            // Only active, enabled scripts receive the message, while Unity also sends collision
            // and trigger messages to disabled MonoBehaviours.
            foreach (GameObject g in targets)
                foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                    if (!mb.m_Destroyed && mb.isActiveAndEnabled) Engine.Call(mb, message, arg);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D h) => h.collider is not null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest 2D box the ray meets; a box holding the origin is met at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity)
        {
            RaycastHit2D best = default;
            best.distance = distance;
            Vector2 dir = direction / Math.Max(direction.magnitude, 1e-8f);
            // No layer mask: every active enabled box counts, including ones on the Ignore Raycast
            // layer that Unity's default mask skips, and box rotation is ignored.
            foreach (Collider2D c in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<Collider2D>()).Where(c => c.enabled))
            {
                Vector3 scale = c.transform.lossyScale;
                Vector2 center = (Vector2)c.transform.position + c.offset;
                Vector2 half = new Vector2(Math.Abs(c.Size.x * scale.x), Math.Abs(c.Size.y * scale.y)) / 2;
                float tNear = 0, tFar = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 2 && !miss; i++)
                {
                    float o = i == 0 ? origin.x : origin.y, d = i == 0 ? dir.x : dir.y;
                    float lo = (i == 0 ? center.x : center.y) - (i == 0 ? half.x : half.y), hi = lo + 2 * (i == 0 ? half.x : half.y);
                    if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    tNear = Math.Max(tNear, t1);
                    tFar = Math.Min(tFar, t2);
                    miss = tNear > tFar;
                }
                if (miss || tNear > best.distance) continue;
                best = new RaycastHit2D { collider = c, distance = tNear, point = origin + dir * tNear };
            }
            return best;
        }
    }
}
