// Stand-in for Unity's physics, reduced to what a batted ball needs: a non-kinematic Rigidbody falls under gravity
// and moves with its velocity; a SphereCollider meets BoxColliders (axis-aligned boxes) and bounces off them, and the
// body's scripts get OnCollisionEnter when a contact begins; raycasts hit BoxColliders. No rotation, no joints.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            // Boxes ignore the transform's rotation and stay axis-aligned, unlike Unity's, which
            // turn with their object.
            Vector3 s = transform.lossyScale, c = transform.position + center;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2f;
            min = c - half;
            max = c + half;
        }
    }

    public struct ContactPoint
    {
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; }
    }

    public class Rigidbody : Component
    {
        internal readonly HashSet<Collider> touching = new HashSet<Collider>();
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Transform transform { get; set; }
    }

    public static class Physics
    {
        const float Bounciness = 0.5f;
        const float Drag = 0.05f;

        /// <summary>
        /// Fixed here with no setter; in Unity gravity is settable and this value is only its
        /// default.
        /// </summary>
        public static Vector3 gravity { get { return new Vector3(0f, -9.81f, 0f); } }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // The nearest box on the masked layers that the ray meets within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool hit = false;
            // Only boxes are tested, so sphere colliders are never hit, unlike Unity's raycasts.
            foreach (BoxCollider box in Live(boxes))
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 min, max;
                box.Bounds(out min, out max);
                float t;
                if (RayBox(origin, dir, min, max, out t) && t <= best)
                {
                    best = t;
                    hit = true;
                    hitInfo = new RaycastHit { point = origin + dir * t, transform = box.transform };
                }
            }
            return hit;
        }

        static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            // Starting near at 0 lets a ray that begins inside a box hit it at distance 0; Unity's
            // raycasts do not detect a collider that contains the origin.
            float near = 0f, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) { t = 0f; return false; }
                    continue;
                }
                float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near;
            return near <= far;
        }

        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<BoxCollider> boxes = new List<BoxCollider>();

        // The registered components that take part now: not destroyed, active and (colliders) enabled.
        static List<T> Live<T>(List<T> list) where T : Component
        {
            list.RemoveAll(c => c.destroyed);
            return list.FindAll(c => c.gameObject.activeInHierarchy && (!(c is Collider) || ((Collider)(Component)c).enabled));
        }

        // For a point inside the box: the nearest face's outward normal, with the point moved onto that face.
        static Vector3 OutOf(Vector3 p, Vector3 min, Vector3 max, ref Vector3 onFace)
        {
            float[] depth = { p.x - min.x, max.x - p.x, p.y - min.y, max.y - p.y, p.z - min.z, max.z - p.z };
            int best = 0;
            for (int i = 1; i < 6; i++) if (depth[i] < depth[best]) best = i;
            onFace = p;
            switch (best)
            {
                case 0: onFace.x = min.x; return new Vector3(-1f, 0f, 0f);
                case 1: onFace.x = max.x; return new Vector3(1f, 0f, 0f);
                case 2: onFace.y = min.y; return new Vector3(0f, -1f, 0f);
                case 3: onFace.y = max.y; return new Vector3(0f, 1f, 0f);
                case 4: onFace.z = min.z; return new Vector3(0f, 0f, -1f);
                default: onFace.z = max.z; return new Vector3(0f, 0f, 1f);
            }
        }

        // One step: moves the free bodies, then meets them with the boxes.
        internal static void Step(float dt)
        {
            List<BoxCollider> solids = Live(boxes);
            foreach (Rigidbody body in Live(bodies))
            {
                if (body.isKinematic) { body.touching.Clear(); continue; }
                SphereCollider sphere = body.GetComponent<SphereCollider>();
                Transform tr = body.transform;
                body.velocity += gravity * dt;
                Vector3 p = tr.position + body.velocity * dt;
                // The radius scales by lossyScale.x alone; Unity uses the largest absolute axis of
                // the scale.
                float r = sphere != null ? sphere.radius * Math.Abs(tr.lossyScale.x) : 0f;
                List<ContactPoint> begun = new List<ContactPoint>();
                HashSet<Collider> now = new HashSet<Collider>();
                foreach (BoxCollider box in solids)
                {
                    if (box.gameObject == body.gameObject) continue;
                    Vector3 min, max;
                    box.Bounds(out min, out max);
                    Vector3 q = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
                    Vector3 gap = p - q;
                    if (gap.sqrMagnitude > r * r) continue;
                    now.Add(box);
                    if (!body.touching.Contains(box)) begun.Add(new ContactPoint { otherCollider = box });
                    Vector3 normal = gap.sqrMagnitude > 1e-12f ? gap.normalized : OutOf(p, min, max, ref q);
                    p = q + normal * r;
                    float into = Vector3.Dot(body.velocity, normal);
                    if (into < 0f)
                    {
                        // Bounces back a part of its speed into the surface, or rests on it, and rolls on, slowed by drag.
                        Vector3 tangent = body.velocity - normal * into;
                        tangent *= Math.Max(0f, 1f - Drag * dt);
                        body.velocity = tangent - normal * (into < -1f ? into * Bounciness : 0f);
                    }
                }
                tr.position = p;
                body.touching.Clear();
                body.touching.UnionWith(now);
                // Only the body's object is told; Unity also sends OnCollisionEnter to the box's
                // object, and OnCollisionStay and OnCollisionExit never come here.
                if (begun.Count > 0) body.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = begun.ToArray() }, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
