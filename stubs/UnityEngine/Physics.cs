// Stand-in for Unity's physics, only as far as the game needs: colliders as shapes, ray/sphere/box queries, falling and flying bodies, trigger messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

// The replacements of outside assets (stubs/Assets, compiled into the game) give the voxel chunks their collider shape.
[assembly: InternalsVisibleTo("Assembly-CSharp")]

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        // The project's user layers are settings, not code: a name gets the next free user layer on first use.
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        public Vector3 point, normal;
        public float distance;
        public Collider collider { get { return hitCollider; } }
        /// <summary>
        /// Always the collider's own transform here, even when a Rigidbody sits on a parent;
        /// Unity's RaycastHit.transform gives the Rigidbody's transform when there is one.
        /// </summary>
        public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public Bounds bounds { get { return WorldBounds(); } }
        internal virtual Bounds WorldBounds()
        {
            {
                Vector3 c, e; LocalBox(out c, out e);
                Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
        internal virtual void LocalBox(out Vector3 center, out Vector3 extents) { center = Vector3.zero; extents = Vector3.one * 0.5f; }

        // Ray against the shape, in the collider's local space; `grow` widens it (sphere/box casts).
        internal virtual bool Cast(Ray ray, float maxDistance, float grow, out RaycastHit hit)
        {
            Vector3 c, e; LocalBox(out c, out e);
            return CastBox(ray, maxDistance, c, e, grow, out hit);
        }
        protected bool CastBox(Ray ray, float maxDistance, Vector3 c, Vector3 e, float grow, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin) - c;
            Vector3 d = t.InverseTransformDirection(ray.direction);
            Vector3 ls = t.lossyScale;
            d = new Vector3(ls.x == 0 ? 0 : d.x / ls.x, ls.y == 0 ? 0 : d.y / ls.y, ls.z == 0 ? 0 : d.z / ls.z);
            if (grow > 0) e += new Vector3(ls.x == 0 ? 0 : grow / Math.Abs(ls.x), ls.y == 0 ? 0 : grow / Math.Abs(ls.y), ls.z == 0 ? 0 : grow / Math.Abs(ls.z));
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f) { if (o[i] < -e[i] || o[i] > e[i]) return false; continue; }
                float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmin < 0 || axis < 0) return false; // starts inside: not hit, as in Unity
            Vector3 local = o + d * tmin + c;
            Vector3 n = Vector3.zero; n[axis] = d[axis] > 0 ? -1 : 1;
            Vector3 p = t.TransformPoint(local);
            float dist = Vector3.Distance(ray.origin, p);
            if (dist > maxDistance) return false;
            hit.hitCollider = this; hit.point = p; hit.distance = dist;
            hit.normal = t.TransformDirection(n).normalized;
            return true;
        }
        internal virtual bool Overlaps(Vector3 center, float radius)
        {
            Vector3 c, e; LocalBox(out c, out e);
            Vector3 l = transform.InverseTransformPoint(center) - c;
            Vector3 q = new Vector3(Mathf.Clamp(l.x, -e.x, e.x), Mathf.Clamp(l.y, -e.y, e.y), Mathf.Clamp(l.z, -e.z, e.z));
            return Vector3.Distance(transform.TransformPoint(q + c), center) <= radius;
        }
        // Whether the shape touches a box (trigger contacts, box overlaps).
        internal virtual bool Touches(Bounds box) { return bounds.Intersects(box); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 e) { c = center; e = size * 0.5f; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override void LocalBox(out Vector3 c, out Vector3 e) { c = center; e = Vector3.one * radius; }
        internal override bool Cast(Ray ray, float maxDistance, float grow, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius + grow;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
            if (cc < 0) return false;
            float disc = b * b - cc;
            if (disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0 || t > maxDistance) return false;
            hit.hitCollider = this; hit.distance = t; hit.point = ray.GetPoint(t); hit.normal = (hit.point - c).normalized;
            return true;
        }
        internal override bool Overlaps(Vector3 p, float radius) { return Vector3.Distance(transform.TransformPoint(center), p) <= WorldRadius + radius; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true, isKinematic;
        /// <summary>
        /// Velocity changes at once here, so a read right after the call already sees it; Unity
        /// stores the force and applies it in the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    // Only the shape is kept (its bounding box), for trigger contacts.
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        internal override void LocalBox(out Vector3 c, out Vector3 e) { c = center; e = new Vector3(radius, Math.Max(radius, height * 0.5f), radius); }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static IEnumerable<Collider> Colliders(int mask, QueryTriggerInteraction q)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy || (mask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                    if (c is Collider col && col.enabled && !col.destroyed)
                    {
                        if (col.isTrigger && q == QueryTriggerInteraction.Ignore) continue;
                        yield return col;
                    }
            }
        }
        static List<RaycastHit> CastAll(Ray ray, float maxDistance, int mask, QueryTriggerInteraction q, Collider skip, float grow)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(mask, q))
            {
                RaycastHit h;
                if (c != skip && c.Cast(ray, maxDistance, grow, out h)) hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }
        internal static bool CastOne(Ray ray, float maxDistance, int mask, QueryTriggerInteraction q, Collider skip, float grow, out RaycastHit hit)
        {
            List<RaycastHit> hits = CastAll(ray, maxDistance, mask, q, skip, grow);
            hit = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit h; return CastOne(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction, null, 0, out h);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastOne(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction, null, 0, out hitInfo);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastOne(ray, maxDistance, layerMask, queryTriggerInteraction, null, 0, out hitInfo);
        }
        // Casts are rays against shapes grown by the cast radius (a box cast uses the largest half extent).
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastOne(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction, null, radius, out hitInfo);
        }
        /// <summary>
        /// The orientation argument is ignored here, while Unity rotates the swept box by it.
        /// </summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            float grow = Math.Max(halfExtents.x, Math.Max(halfExtents.y, halfExtents.z));
            return CastOne(new Ray(center, direction), maxDistance, layerMask, queryTriggerInteraction, null, grow, out hitInfo);
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders(layerMask, queryTriggerInteraction)) if (c.Overlaps(position, radius)) list.Add(c);
            return list.ToArray();
        }
        /// <summary>
        /// Tests each collider's world bounding box against an axis-aligned box and ignores
        /// orientation, while Unity tests the rotated box against the collider's actual shape.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Bounds box = new Bounds(center, halfExtents * 2f);
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders(layerMask, queryTriggerInteraction)) if (c.Touches(box)) list.Add(c);
            return list.ToArray();
        }

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The physics step after FixedUpdate: a body that is not kinematic falls and flies, stopping at the first solid
        // collider in its way when it has a solid collider of its own; a trigger touching another collider (one of the
        // two on a body: a Rigidbody or a CharacterController) sends OnTriggerEnter to both objects when they start
        // touching, OnTriggerStay while they touch and OnTriggerExit when they part.
        internal static void Simulate(float dt)
        {
            List<Collider> all = new List<Collider>(Colliders(AllLayers, QueryTriggerInteraction.Collide));
            foreach (Rigidbody body in new HashSet<Rigidbody>(all.ConvertAll(c => c.attachedRigidbody)))
                if (body != null && !body.isKinematic) Move(body, dt);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>(), stayed = new List<(Collider, Collider)>();
            Bounds?[] boxes = new Bounds?[all.Count];
            Component[] owners = new Component[all.Count];
            bool[] known = new bool[all.Count];
            Func<int, Bounds> box = i => (boxes[i] ?? (boxes[i] = all[i].bounds)).Value;
            Func<int, Component> owner = i =>
            {
                if (!known[i]) { known[i] = true; owners[i] = (Component)all[i].attachedRigidbody ?? all[i].GetComponentInParent<CharacterController>(); }
                return owners[i];
            };
            for (int i = 0; i < all.Count; i++)
            {
                if (!all[i].isTrigger) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (j == i || (b.isTrigger && j < i) || !box(i).Intersects(box(j))) continue;
                    Component oa = owner(i), ob = owner(j);
                    if (oa == ob || !a.Touches(box(j)) || !b.Touches(box(i))) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entered.Add((a, b)); else stayed.Add((a, b));
                }
            }
            List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && !now.Contains((b, a))) exited.Add((a, b));
            touching = now;
            Contacts("OnTriggerEnter", entered);
            Contacts("OnTriggerStay", stayed);
            Contacts("OnTriggerExit", exited);
        }

        static void Contacts(string message, List<(Collider, Collider)> pairs)
        {
            foreach (var (a, b) in pairs)
            {
                if (!a.destroyed && !b.destroyed) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
                if (!a.destroyed && !b.destroyed) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Casts one ray from the body's position rather than sweeping its collider, applies no
        /// drag, and on a hit stops the body with zero velocity; Unity applies the Rigidbody's drag
        /// and resolves contacts with the collider's full shape.
        /// </summary>
        static void Move(Rigidbody body, float dt)
        {
            if (body.useGravity) body.velocity += gravity * dt;
            Vector3 step = body.velocity * dt;
            float length = step.magnitude;
            if (length < 1e-6f) return;
            Transform t = body.transform;
            Collider solid = Array.Find(body.GetComponentsInChildren<Collider>(), c => c.enabled && !c.isTrigger);
            RaycastHit hit;
            if (solid != null && CastOne(new Ray(t.position, step), length, DefaultRaycastLayers, QueryTriggerInteraction.Ignore, solid, 0, out hit))
            {
                t.position = hit.point - step / length * 0.01f;
                body.velocity = Vector3.zero;
            }
            else t.position += step;
        }
    }
}
