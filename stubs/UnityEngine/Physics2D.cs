// Stand-in for the Unity engine (not Unity): 2D colliders, bodies that fall, and point, ray and line queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The outline in local space; closed outlines have an inside.</summary>
        internal virtual Vector2[] Outline { get { return new Vector2[0]; } }
        internal virtual bool Closed { get { return true; } }

        internal bool Usable { get { return enabled && !IsDead && owner.InScene && owner.activeInHierarchy; } }

        internal Vector2[] WorldOutline()
        {
            Vector2[] local = Outline;
            Vector2[] world = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++) world[i] = transform.TransformPoint(local[i]);
            return world;
        }

        public Bounds bounds
        {
            get
            {
                Vector2[] pts = WorldOutline();
                if (pts.Length == 0) return new Bounds(transform.position, Vector3.zero);
                Vector2 lo = pts[0], hi = pts[0];
                foreach (Vector2 p in pts)
                {
                    lo = new Vector2(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y));
                    hi = new Vector2(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y));
                }
                Vector2 c = Vector2.Lerp(lo, hi, 0.5f);
                return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(hi.x - lo.x, hi.y - lo.y, 0));
            }
        }

        internal bool OverlapPoint(Vector2 p)
        {
            if (!Closed) return false;
            Vector2[] poly = WorldOutline();
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                    p.x <= (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>Distance along the ray to the outline, 0 from inside, or -1 for a miss.</summary>
        internal float Cast(Vector2 origin, Vector2 dir, float distance)
        {
            if (OverlapPoint(origin)) return 0;
            if (dir == Vector2.zero) return -1;
            Vector2[] pts = WorldOutline();
            float best = -1;
            int n = Closed ? pts.Length : pts.Length - 1;
            for (int i = 0; i < n; i++)
            {
                Vector2 a = pts[i], b = pts[(i + 1) % pts.Length], e = b - a;
                float den = dir.x * e.y - dir.y * e.x;
                if (Math.Abs(den) < 1e-9f) continue;
                Vector2 d = a - origin;
                float t = (d.x * e.y - d.y * e.x) / den;
                float u = (d.x * dir.y - d.y * dir.x) / den;
                if (t >= 0 && t <= distance && u >= 0 && u <= 1 && (best < 0 || t < best)) best = t;
            }
            return best;
        }

        /// <summary>The height of the top of this collider at x, for a body landing on it.</summary>
        internal float TopAt(float x)
        {
            Vector2[] pts = WorldOutline();
            float top = float.NegativeInfinity;
            int n = Closed ? pts.Length : pts.Length - 1;
            for (int i = 0; i < n; i++)
            {
                Vector2 a = pts[i], b = pts[(i + 1) % pts.Length];
                if (x < Math.Min(a.x, b.x) || x > Math.Max(a.x, b.x)) continue;
                float y = Math.Abs(b.x - a.x) < 1e-6f ? Math.Max(a.y, b.y) : a.y + (b.y - a.y) * (x - a.x) / (b.x - a.x);
                top = Math.Max(top, y);
            }
            return top;
        }

        /// <summary>A new collider fits the sprite of its object, as Unity sizes it in the editor.</summary>
        internal Vector2 SpriteSize()
        {
            SpriteRenderer sr = owner.GetComponent<SpriteRenderer>();
            return sr != null && sr.sprite != null ? (Vector2)sr.sprite.bounds.size : new Vector2(1, 1);
        }

        internal static Vector2[] Box(Vector2 center, Vector2 size)
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { center + new Vector2(-x, -y), center + new Vector2(x, -y), center + new Vector2(x, y), center + new Vector2(-x, y) };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; }

        internal override void OnAdded() { size = SpriteSize(); }
        internal override Vector2[] Outline { get { return Box(offset, size); } }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; }

        internal override void OnAdded() { points = Box(Vector2.zero, SpriteSize()); }
        internal override Vector2[] Outline { get { return points; } }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; }

        internal override void OnAdded() { points = new[] { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) }; }
        internal override Vector2[] Outline { get { return points; } }
        internal override bool Closed { get { return false; } }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public bool fixedAngle { get; set; }
        public float gravityScale { get; set; } = 1;
        public Vector2 velocity { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        public const float gravity = -9.81f;
        const float contact = 0.001f;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { ignored.Clear(); }

        static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject o in PlayerLoop.objects.ToArray())
            {
                if (!o.InScene || !o.activeInHierarchy || (layerMask & (1 << o.layer)) == 0) continue;
                foreach (Collider2D c in o.GetComponents<Collider2D>())
                    if (c.enabled) list.Add(c);
            }
            return list;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        /// <summary>Nearest first; at the same distance the collider nearer the camera (lower z) first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = direction.magnitude;
            Vector2 dir = len > 0 ? direction * (1 / len) : Vector2.zero;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                float t = c.Cast(origin, dir, distance);
                if (t >= 0) hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + dir * t });
            }
            return hits.OrderBy(h => h.distance).ThenBy(h => h.collider.transform.position.z).ToArray();
        }

        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
        {
            return RaycastAll(start, end - start, (end - start).magnitude, layerMask);
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return Raycast(point, Vector2.zero, 0, layerMask).collider;
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        /// <summary>The collider that gets OnMouseDown: under the point, nearest the camera, the newest of equals.</summary>
        internal static Collider2D MouseTarget(Vector2 point)
        {
            Collider2D best = null;
            foreach (Collider2D c in Colliders(~(1 << 2)))
            {
                if (c.OverlapPoint(point) && (best == null || c.transform.position.z <= best.transform.position.z))
                    best = c;
            }
            return best;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        /// <summary>Bodies that are not kinematic fall and stop on solid colliders; triggers report overlaps.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders(~0);
            HashSet<(Collider2D, Collider2D)> reported = new HashSet<(Collider2D, Collider2D)>();
            foreach (GameObject o in PlayerLoop.objects.ToArray())
            {
                if (!o.InScene || !o.activeInHierarchy) continue;
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                List<Collider2D> own = all.FindAll(c => c.gameObject == o);
                if (!body.isKinematic) Fall(body, own.FindAll(c => !c.isTrigger), all, dt);
            }

            Dictionary<Collider2D, Bounds> bounds = new Dictionary<Collider2D, Bounds>();
            foreach (Collider2D c in all) bounds[c] = c.bounds;
            foreach (Collider2D a in all)
            {
                GameObject o = a.gameObject;
                if (o.GetComponent<Rigidbody2D>() == null) continue;
                foreach (Collider2D b in all)
                {
                    if (b.gameObject == o || !(a.isTrigger || b.isTrigger) || ignored.Contains((a, b))) continue;
                    if (reported.Contains((b, a)) || !Overlap(bounds[a], bounds[b]) || !a.Usable || !b.Usable) continue;
                    reported.Add((a, b));
                    Send(o, "OnTriggerStay2D", b);
                    Send(b.gameObject, "OnTriggerStay2D", a);
                }
            }
        }

        static void Fall(Rigidbody2D body, List<Collider2D> own, List<Collider2D> all, float dt)
        {
            if (own.Count == 0) return;
            Bounds b = own[0].bounds;
            foreach (Collider2D c in own) b = Union(b, c.bounds);
            float bottom = b.min.y, x = b.center.x;

            List<Collider2D> solids = all.FindAll(s => !s.isTrigger && s.gameObject != body.gameObject && s.Usable
                && s.bounds.min.x <= b.max.x && s.bounds.max.x >= b.min.x && !own.Exists(c => ignored.Contains((c, s))));

            Collider2D landed = null;
            float top = float.NegativeInfinity;
            bool resting = false;
            foreach (Collider2D s in solids)
            {
                float t = s.TopAt(x);
                if (Math.Abs(t - bottom) <= contact) resting = true;
                else if (t > bottom && bottom >= s.bounds.min.y && t > top) { top = t; landed = s; }
            }

            // A body that starts inside a solid is pushed out on top of it, as the physics engine does.
            Vector2 v = body.velocity + new Vector2(0, gravity * body.gravityScale * dt);
            if (landed == null && resting)
            {
                body.velocity = Vector2.zero;
                return;
            }
            if (landed == null)
            {
                float newBottom = bottom + v.y * dt;
                foreach (Collider2D s in solids)
                {
                    float t = s.TopAt(x);
                    if (t <= bottom + contact && t >= newBottom && t > top) { top = t; landed = s; }
                }
            }

            Transform tr = body.transform;
            if (landed == null)
            {
                body.velocity = v;
                tr.position += new Vector3(v.x * dt, v.y * dt, 0);
                return;
            }

            tr.position += new Vector3(v.x * dt, top - bottom, 0);
            body.velocity = Vector2.zero;
            Send(body.gameObject, "OnCollisionEnter2D", new Collision2D { collider = landed, relativeVelocity = -v });
            Send(landed.gameObject, "OnCollisionEnter2D", new Collision2D { collider = own[0], relativeVelocity = v });
        }

        static Bounds Union(Bounds a, Bounds b)
        {
            Vector3 lo = new Vector3(Math.Min(a.min.x, b.min.x), Math.Min(a.min.y, b.min.y), a.center.z);
            Vector3 hi = new Vector3(Math.Max(a.max.x, b.max.x), Math.Max(a.max.y, b.max.y), a.center.z);
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }

        static void Send(GameObject o, string message, object arg)
        {
            foreach (MonoBehaviour mb in o.GetComponents<MonoBehaviour>())
                if (!mb.IsDead) mb.Send(message, arg);
        }
    }
}
