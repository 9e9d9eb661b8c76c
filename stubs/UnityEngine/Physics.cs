// Stand-in for Unity's physics: a collider is its world bounds (box, sphere, capsule, CharacterController).
// After each frame's moves, bounds that start or stop overlapping, one of them a trigger and one a
// CharacterController (static colliders don't trigger each other), send OnTriggerEnter / OnTriggerExit to both
// objects; CharacterController.Move stands on the solid colliders below it; Raycast and OverlapSphere test the bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Contains(Vector3 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }
        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Math.Abs(di) < 1e-8f) { if (oi < l || oi > h) { distance = 0f; return false; } continue; }
                float t1 = (l - oi) / di, t2 = (h - oi) / di;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            distance = Math.Max(0f, tmin);
            return tmax >= tmin && tmax >= 0f;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        /// <summary>
        /// Every shape becomes an axis-aligned box that ignores rotation, and capsules are always
        /// upright along Y; Unity tests the real rotated shapes and orients a capsule by its
        /// direction.
        /// </summary>
        internal static Bounds BoundsOf(Collider c)
        {
            Transform t = c.transform;
            Vector3 s = Abs(t.lossyScale);
            float m = Math.Max(s.x, Math.Max(s.y, s.z));
            switch (c)
            {
                case BoxCollider b: return new Bounds(t.TransformPoint(b.center), Vector3.Scale(b.size, s));
                case SphereCollider sp: return new Bounds(t.TransformPoint(sp.center), Vector3.one * 2f * sp.radius * m);
                case CapsuleCollider cp: return new Bounds(t.TransformPoint(cp.center), new Vector3(2f * cp.radius * m, Math.Max(cp.height, 2f * cp.radius) * s.y, 2f * cp.radius * m));
                case CharacterController cc: return new Bounds(t.TransformPoint(cc.center), new Vector3(2f * cc.radius * m, Math.Max(cc.height, 2f * cc.radius) * s.y, 2f * cc.radius * m));
                default: return new Bounds(t.position, Vector3.zero);
            }
        }

        static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (Collider c in go.GetComponents<Collider>())
                        if (c.enabled) list.Add(c);
            return list;
        }

        // after a frame's moves: triggers that start or stop overlapping
        internal static void Step()
        {
            List<Collider> all = Live();
            var now = new HashSet<(Collider, Collider)>();
            var bounds = all.Select(BoundsOf).ToList();
            // Only a CharacterController counts as moving, so a trigger entered by a Rigidbody
            // sends nothing here, though it does in Unity.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && (Moves(all[i]) || Moves(all[j])) && all[i].gameObject != all[j].gameObject && bounds[i].Intersects(bounds[j]))
                        now.Add((all[i], all[j]));
            // Only enter and exit are sent: this stub never sends OnTriggerStay, which Unity sends
            // for each physics step a pair stays overlapping.
            foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Message(p, "OnTriggerEnter");
            var live = new HashSet<Collider>(all);
            foreach (var p in touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToList()) Message(p, "OnTriggerExit");
            touching = now;
        }

        // as in Unity, static colliders don't trigger each other: one side is a CharacterController
        static bool Moves(Collider c) { return c is CharacterController; }

        static void Message((Collider, Collider) p, string name)
        {
            if (p.Item1.gameObject.activeInHierarchy && p.Item2.enabled)
                Engine.Send(p.Item1.gameObject, name, p.Item2, true, SendMessageOptions.DontRequireReceiver);
            if (p.Item2.gameObject.activeInHierarchy && p.Item1.enabled)
                Engine.Send(p.Item2.gameObject, name, p.Item1, true, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Reset() { touching.Clear(); }

        // a moved controller stands on the top of a solid collider it reaches from above
        internal static CollisionFlags StandOnGround(CharacterController cc, Vector3 motion)
        {
            // Only landing is handled: the controller is lifted onto a solid top within reach
            // under its center; Unity's Move also blocks on walls, slides, climbs by step offset
            // and limits slopes.
            Bounds me = BoundsOf(cc);
            float bottom = me.min.y, reach = 0.1f + Math.Max(0f, -motion.y);
            foreach (Collider c in Live())
            {
                if (c == cc || c.isTrigger || c is CharacterController) continue;
                Bounds b = BoundsOf(c);
                if (me.center.x < b.min.x || me.center.x > b.max.x || me.center.z < b.min.z || me.center.z > b.max.z) continue;
                if (bottom <= b.max.y + 0.01f && bottom >= b.max.y - reach)
                {
                    cc.transform.position += new Vector3(0f, b.max.y - bottom, 0f);
                    return CollisionFlags.Below;
                }
            }
            return CollisionFlags.None;
        }

        static bool InMask(Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Live())
            {
                float d;
                // A ray starting inside a box hits it at distance 0, and the normal is just the
                // reversed ray direction; Unity ignores colliders the ray starts inside and gives
                // the surface normal.
                if (InMask(c, layerMask) && BoundsOf(c).IntersectRay(ray, out d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { RaycastHit h; return Raycast(ray, out h, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, float maxDistance) { RaycastHit h; return Raycast(ray, out h, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(new Ray(origin, direction), maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction)); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live().Where(c => InMask(c, layerMask) && SphereTouches(BoundsOf(c), position, radius)).ToArray();
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }

        static bool SphereTouches(Bounds b, Vector3 p, float r)
        {
            Vector3 q = new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
            return (q - p).sqrMagnitude <= r * r;
        }
    }
}
