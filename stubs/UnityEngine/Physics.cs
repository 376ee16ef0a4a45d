// Stand-in for Unity's physics, written for this project: bodies move by their velocity, contacts
// come from overlapping axis-aligned bounds each fixed step, and rays and spheres query the same
// bounds. No gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Mass is taken as 1 in this stub, while Unity's Force mode divides by the body's
            // mass.
            if (!isKinematic) velocity += force * Time.fixedDeltaTime;
        }

        // The push falls off with distance; the upwards modifier moves its centre down, so the
        // bodies are lifted as well.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            // Unity applies the full force at any distance when the radius is 0; here a radius of
            // 0 returns unless the body sits on the centre.
            if (distance > explosionRadius) return;
            var direction = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(direction * explosionForce * (1 - distance / explosionRadius));
        }

        /// <summary>
        /// The position is set at once; Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal abstract void Bounds(out Vector3 min, out Vector3 max);

        /// <summary>
        /// Shapes are reduced to axis-aligned bounds, so rotated boxes and spheres touch, and are
        /// found by OverlapSphere and Raycast, sooner than in Unity, which tests the real shapes.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Bounds(out var a, out var b);
            other.Bounds(out var c, out var d);
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
                min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), Math.Min(min.z, corner.z));
                max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), Math.Max(max.z, corner.z));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            var s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            var c = transform.TransformPoint(center);
            min = c - Vector3.one * r;
            max = c + Vector3.one * r;
        }
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision(Collider collider) { this.collider = collider; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        // One fixed step: bodies move, then the pairs that touch now and did not before are told.
        internal static void Step()
        {
            foreach (var body in PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
                if (!body.isKinematic) body.transform.position += body.velocity * Time.fixedDeltaTime;
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (!a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>()) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            // Only Enter messages are sent, never Stay or Exit ones as Unity sends.
            foreach (var (a, b) in entered)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (a.gameObject.activeInHierarchy) PlayerLoop.Send(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision(b));
                if (b.gameObject.activeInHierarchy) PlayerLoop.Send(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision(a));
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
        {
            c.Bounds(out var min, out var max);
            var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
            return (closest - position).sqrMagnitude <= radius * radius;
        }).ToArray();

        // The nearest hit; layer 2 (Ignore Raycast) is passed over.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in Colliders().Where(c => c.gameObject.layer != 2))
            {
                c.Bounds(out var min, out var max);
                // With near starting at 0, a ray that starts inside a bounds hits it; Unity does
                // not report colliders that contain the ray's origin.
                float near = 0, far = float.MaxValue;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                // Only the collider is filled in, not the point, normal or distance that Unity
                // reports.
                if (!miss && near < best) { best = near; hitInfo = new RaycastHit { collider = c }; }
            }
            return hitInfo.collider != null;
        }
    }
}
