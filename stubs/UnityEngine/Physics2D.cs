// Stand-in for the Unity engine (not Unity): 2D colliders, bodies that fall and bounce, and point, ray and line queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>How a collider bounces: a body landing goes back up at its landing speed times bounciness.</summary>
    public class PhysicsMaterial2D : Object
    {
        public float bounciness { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial { get; set; }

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

        /// <summary>
        /// The polygon here is the sprite's bounding box; Unity traces a new PolygonCollider2D from
        /// the sprite's shape.
        /// </summary>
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
        /// <summary>
        /// A constant float here; Unity's Physics2D.gravity is a settable Vector2, (0, -9.81) by
        /// default.
        /// </summary>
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
            Dictionary<GameObject, List<Collider2D>> bodies = new Dictionary<GameObject, List<Collider2D>>();
            foreach (Collider2D c in all)
            {
                if (c.gameObject.GetComponent<Rigidbody2D>() == null) continue;
                if (!bodies.ContainsKey(c.gameObject)) bodies[c.gameObject] = new List<Collider2D>();
                bodies[c.gameObject].Add(c);
            }
            Bounds[] bounds = new Bounds[all.Count];
            for (int i = 0; i < all.Count; i++) bounds[i] = all[i].bounds;
            foreach (KeyValuePair<GameObject, List<Collider2D>> body in bodies)
            {
                Rigidbody2D rb = body.Key.GetComponent<Rigidbody2D>();
                // Bodies here only fall, land on the tops of solids and bounce; there is no
                // sideways contact, friction, rotation or pushing between bodies, all of which
                // Unity's physics does.
                if (!rb.isKinematic && Fall(rb, body.Value.FindAll(c => !c.isTrigger), all, bounds, dt))
                    foreach (Collider2D c in body.Value) bounds[all.IndexOf(c)] = c.bounds;
            }

            // Pairs are found by sweeping the colliders sorted by their left edge.
            int[] order = new int[all.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (i, j) => bounds[i].min.x.CompareTo(bounds[j].min.x));
            HashSet<(Collider2D, Collider2D)> reported = new HashSet<(Collider2D, Collider2D)>();
            Dictionary<Collider2D, Rigidbody2D> bodyOf = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in all) bodyOf[c] = BodyOf(c.transform);
            for (int i = 0; i < order.Length; i++)
            {
                Collider2D a = all[order[i]];
                Bounds ba = bounds[order[i]];
                for (int j = i + 1; j < order.Length && bounds[order[j]].min.x <= ba.max.x; j++)
                {
                    Collider2D b = all[order[j]];
                    // Triggers meet here when their bounding boxes overlap, not their outlines, so
                    // shapes that only share box corners count as touching; Unity tests the shapes
                    // themselves.
                    if (!(a.isTrigger || b.isTrigger) || !Overlap(ba, bounds[order[j]])) continue;
                    // Colliders of one body (its own and its children's) never meet, as in Unity.
                    if (a.gameObject == b.gameObject || (bodyOf[a] != null && ReferenceEquals(bodyOf[a], bodyOf[b]))) continue;
                    // Only a collider whose own object has a Rigidbody2D counts as a body here; in
                    // Unity a collider on a child of a body belongs to that body and reports as
                    // well.
                    if (bodies.ContainsKey(a.gameObject)) Report(a, b, reported);
                    if (bodies.ContainsKey(b.gameObject)) Report(b, a, reported);
                }
            }
        }

        static Rigidbody2D BodyOf(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }

        static bool Beneath(Transform t, Transform top)
        {
            for (; t != null; t = t.parent) if (t == top) return true;
            return false;
        }

        static void Report(Collider2D a, Collider2D b, HashSet<(Collider2D, Collider2D)> reported)
        {
            if (ignored.Contains((a, b)) || reported.Contains((b, a)) || !a.Usable || !b.Usable) return;
            reported.Add((a, b));
            // Only OnTriggerStay2D is sent, once per pair on each step while the boxes overlap;
            // Unity also sends OnTriggerEnter2D and OnTriggerExit2D when an overlap starts and
            // ends.
            Send(a.gameObject, "OnTriggerStay2D", b);
            Send(b.gameObject, "OnTriggerStay2D", a);
        }

        /// <summary>Returns whether the body moved.</summary>
        static bool Fall(Rigidbody2D body, List<Collider2D> own, List<Collider2D> all, Bounds[] bounds, float dt)
        {
            if (own.Count == 0) return false;
            Bounds b = own[0].bounds;
            foreach (Collider2D c in own) b = Union(b, c.bounds);
            float bottom = b.min.y, x = b.center.x;

            List<Collider2D> solids = new List<Collider2D>();
            for (int i = 0; i < all.Count; i++)
            {
                Collider2D s = all[i];
                // Colliders beneath the body move with it and never hold it up.
                if (!s.isTrigger && bounds[i].min.x <= b.max.x && bounds[i].max.x >= b.min.x && !Beneath(s.transform, body.transform)
                    && s.Usable && !own.Exists(c => ignored.Contains((c, s)))) solids.Add(s);
            }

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
            // A rebound that gravity takes back within the step does not leave the ground.
            if (landed == null && resting && v.y <= 0)
            {
                body.velocity = Vector2.zero;
                return false;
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
                return true;
            }

            tr.position += new Vector3(v.x * dt, top - bottom, 0);
            float bounce = own.Max(c => c.sharedMaterial == null ? 0 : c.sharedMaterial.bounciness);
            // Landing sets the horizontal velocity to 0 here; in Unity the body keeps it, less
            // friction.
            body.velocity = new Vector2(0, -v.y * bounce);
            Send(body.gameObject, "OnCollisionEnter2D", new Collision2D { collider = landed, relativeVelocity = -v });
            Send(landed.gameObject, "OnCollisionEnter2D", new Collision2D { collider = own[0], relativeVelocity = v });
            return true;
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
