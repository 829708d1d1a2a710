// Stand-in for Unity's 3D physics queries and trigger messages (colliders, rigidbodies, layer masks), plus empty 2D physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int value) { return new LayerMask { m_Mask = value }; }

        public static int NameToLayer(string name)
        {
            foreach (var kv in Host.s_layers)
                if (kv.Value == name) return kv.Key;
            return -1;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    // World shapes: a vertical segment with a radius (sphere, capsule) or an axis-aligned box.
    public class Collider : Component
    {
        bool m_enabled = true;
        public bool isTrigger;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        internal virtual bool IsBox { get { return false; } }
        internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
        internal virtual void Segment(out Vector3 a, out Vector3 b, out float r) { a = b = transform.position; r = 0f; }
        internal bool Active { get { return m_enabled && !m_destroyed && m_gameObject.IsLive; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.TransformPoint(center);
            r = radius * Geometry.MaxAbs(transform.lossyScale);
        }

        internal override Bounds WorldBounds()
        {
            Segment(out Vector3 a, out _, out float r);
            return new Bounds(a, Vector3.one * (2f * r));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool IsBox { get { return true; } }

        /// <summary>
        /// Rotated boxes are taken as the axis-aligned box around their corners, so every overlap,
        /// raycast and trigger test treats them as larger than Unity's oriented box.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            return new Bounds(transform.TransformPoint(center), Geometry.Extents(transform.rotation, s) * 2f);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;

        internal override void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            float half = Math.Max(0f, height * Math.Abs(s.y) * 0.5f - r);
            a = c - Vector3.up * half;
            b = c + Vector3.up * half;
        }

        internal override Bounds WorldBounds()
        {
            Segment(out Vector3 a, out Vector3 b, out float r);
            Bounds bo = new Bounds(a, Vector3.one * (2f * r));
            bo.Encapsulate(new Bounds(b, Vector3.one * (2f * r)));
            return bo;
        }

        // Moves the object one axis at a time, sliding along what stops it: an axis' step is refused when it would bring
        // the controller into a non-trigger collider of another object that it was not already in before the step (so
        // the ground under it, or a collider it starts inside, never pins it). Faces that only touch do not stop it.
        public void Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("CharacterController.Move called on inactive controller");
                return;
            }
            List<Collider> inside = Inside();
            // Unlike Unity's swept capsule, there is no slope limit, step offset or skin width,
            // and a blocked axis step is dropped whole instead of moving up to the contact.
            foreach (Vector3 step in new[] { new Vector3(motion.x, 0f, 0f), new Vector3(0f, motion.y, 0f), new Vector3(0f, 0f, motion.z) })
            {
                if (step.sqrMagnitude == 0f) continue;
                Vector3 from = transform.position;
                transform.position = from + step;
                List<Collider> now = Inside();
                if (now.Exists(c => !inside.Contains(c))) transform.position = from;
                else inside = now;
            }
        }

        // The non-trigger colliders of other objects that the controller's shape is in, less a 0.01 contact offset.
        List<Collider> Inside()
        {
            Segment(out Vector3 a, out Vector3 b, out float r);
            return Host.s_colliders.FindAll(c => c.Active && !c.isTrigger && c.gameObject != gameObject && Geometry.Overlap(c, a, b, r - 0.01f));
        }
    }

    /// <summary>
    /// This stub only holds the flags and simulates nothing, unlike Unity, where such a body is
    /// moved by gravity and forces.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly Dictionary<(int, int), (Collider, Collider)> s_pairs = new Dictionary<(int, int), (Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0f) return false;
            bool found = false;
            foreach (Collider c in Host.s_colliders)
            {
                if (!c.Active || (layerMask & (1 << c.gameObject.layer)) == 0 || !Geometry.Ray(c, origin, d, out float t) || t > maxDistance) continue;
                if (found && t >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            return Raycast(start, end - start, out _, (end - start).magnitude, layerMask);
        }

        // The overlap queries take every layer (Unity's default mask).
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var r = new List<Collider>();
            foreach (Collider c in Host.s_colliders)
                if (c.Active && Geometry.Overlap(c, position, position, radius)) r.Add(c);
            return r.ToArray();
        }

        // The box is taken axis-aligned around its rotated corners.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            // Because this box encloses the rotated one, colliders near its corners can be
            // returned that Unity's oriented test would miss.
            var box = new Bounds(center, Geometry.Extents(orientation, halfExtents) * 2f);
            var r = new List<Collider>();
            foreach (Collider c in Host.s_colliders)
                if (c.Active && Geometry.Overlap(c, box)) r.Add(c);
            return r.ToArray();
        }

        // Enter/exit messages for every trigger that starts or stops touching another collider.
        internal static void UpdateTriggers()
        {
            // Unlike Unity, neither object needs a Rigidbody or CharacterController, and no
            // OnTriggerStay is ever sent.
            var now = new Dictionary<(int, int), (Collider, Collider)>();
            var active = Host.s_colliders.FindAll(c => c.Active);
            for (int i = 0; i < active.Count; i++)
            {
                Collider a = active[i];
                if (!a.isTrigger) continue;
                for (int j = 0; j < active.Count; j++)
                {
                    Collider b = active[j];
                    if (b.isTrigger && j <= i || a.gameObject == b.gameObject || !Geometry.Overlap(a, b)) continue;
                    if (i < j) now[(a.GetInstanceID(), b.GetInstanceID())] = (a, b);
                    else now[(b.GetInstanceID(), a.GetInstanceID())] = (b, a);
                }
            }
            foreach (var (key, p) in s_pairs)
                if (!now.ContainsKey(key))
                {
                    Host.SendToScripts(p.Item1.gameObject, "OnTriggerExit", p.Item2);
                    Host.SendToScripts(p.Item2.gameObject, "OnTriggerExit", p.Item1);
                }
            foreach (var (key, p) in now)
                if (!s_pairs.ContainsKey(key))
                {
                    Host.SendToScripts(p.Item1.gameObject, "OnTriggerEnter", p.Item2);
                    Host.SendToScripts(p.Item2.gameObject, "OnTriggerEnter", p.Item1);
                }
            s_pairs.Clear();
            foreach (var kv in now) s_pairs.Add(kv.Key, kv.Value);
        }
    }

    internal static class Geometry
    {
        internal static float MaxAbs(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        // Half extents of the axis-aligned box around a rotated box.
        internal static Vector3 Extents(Quaternion q, Vector3 half)
        {
            return Abs(q * new Vector3(half.x, 0f, 0f)) + Abs(q * new Vector3(0f, half.y, 0f)) + Abs(q * new Vector3(0f, 0f, half.z));
        }

        internal static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len = ab.sqrMagnitude;
            if (len < 1e-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
        }

        // Distance from a box to a segment, by alternating closest points (exact for points, close for segments).
        static float BoxSegmentDistance(Bounds box, Vector3 a, Vector3 b)
        {
            Vector3 p = OnSegment(a, b, box.center), q = box.ClosestPoint(p);
            for (int i = 0; i < 3; i++)
            {
                p = OnSegment(a, b, q);
                q = box.ClosestPoint(p);
            }
            return (p - q).magnitude;
        }

        // Both segments are vertical or points: horizontal gap of the axes and vertical gap of the spans.
        static float SegmentDistance(Vector3 a1, Vector3 b1, Vector3 a2, Vector3 b2)
        {
            float dx = a1.x - a2.x, dz = a1.z - a2.z;
            float lo1 = Math.Min(a1.y, b1.y), hi1 = Math.Max(a1.y, b1.y), lo2 = Math.Min(a2.y, b2.y), hi2 = Math.Max(a2.y, b2.y);
            float dy = Math.Max(0f, Math.Max(lo1 - hi2, lo2 - hi1));
            return (float)Math.Sqrt(dx * dx + dz * dz + dy * dy);
        }

        internal static bool Overlap(Collider c, Vector3 a, Vector3 b, float r)
        {
            if (c.IsBox) return BoxSegmentDistance(c.WorldBounds(), a, b) <= r;
            c.Segment(out Vector3 ca, out Vector3 cb, out float cr);
            return SegmentDistance(ca, cb, a, b) <= cr + r;
        }

        internal static bool Overlap(Collider c, Bounds box)
        {
            if (c.IsBox) return c.WorldBounds().Intersects(box);
            c.Segment(out Vector3 a, out Vector3 b, out float r);
            return BoxSegmentDistance(box, a, b) <= r;
        }

        internal static bool Overlap(Collider x, Collider y)
        {
            if (x.IsBox) return Overlap(y, x.WorldBounds());
            x.Segment(out Vector3 a, out Vector3 b, out float r);
            return Overlap(y, a, b, r);
        }

        // Nearest entry of a ray (unit direction) into a collider; a ray starting inside hits nothing.
        internal static bool Ray(Collider c, Vector3 o, Vector3 d, out float t)
        {
            t = float.PositiveInfinity;
            if (c.IsBox) return RayBox(c.WorldBounds(), o, d, out t);
            c.Segment(out Vector3 a, out Vector3 b, out float r);
            if ((OnSegment(a, b, o) - o).magnitude < r) return false;
            if (RaySphere(a, r, o, d, out float t1)) t = t1;
            if (RaySphere(b, r, o, d, out float t2) && t2 < t) t = t2;
            // the cylinder between the two sphere centres (vertical)
            float lo = Math.Min(a.y, b.y), hi = Math.Max(a.y, b.y);
            if (hi > lo)
            {
                float ox = o.x - a.x, oz = o.z - a.z, qa = d.x * d.x + d.z * d.z, qb = 2f * (ox * d.x + oz * d.z), qc = ox * ox + oz * oz - r * r;
                float disc = qb * qb - 4f * qa * qc;
                if (qa > 1e-12f && disc >= 0f)
                {
                    float tc = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
                    float y = o.y + d.y * tc;
                    if (tc >= 0f && tc < t && y >= lo && y <= hi) t = tc;
                }
            }
            return !float.IsPositiveInfinity(t);
        }

        static bool RaySphere(Vector3 c, float r, Vector3 o, Vector3 d, out float t)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
            t = -b - (float)Math.Sqrt(Math.Max(0f, disc));
            return disc >= 0f && t >= 0f;
        }

        static bool RayBox(Bounds box, Vector3 o, Vector3 d, out float t)
        {
            t = 0f;
            if (box.Contains(o)) return false;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 min = box.min, max = box.max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                float near = Math.Min(t1, t2);
                if (near > tmin) tmin = near;
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmin > tmax || tmin < 0f) return false;
            t = tmin;
            return true;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// The velocity changes at once, as if the mass were 1; Unity divides the force by mass and
        /// applies it in the next physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime); }
    }

    public class Collider2D : Behaviour
    {
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    // There are no 2D colliders in the stand-in, so 2D rays hit nothing.
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return default; }
    }
}
