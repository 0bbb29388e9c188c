// Stand-in for the Unity engine (not Unity): the orthographic camera and renderers. Nothing is drawn;
// renderers keep their state, and sprites are blank placeholders with a name and a size.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in PlayerLoop.objects)
                {
                    if (o.tag != "MainCamera" || !o.InScene || !o.activeInHierarchy) continue;
                    Camera c = o.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>
        /// The camera is always treated as orthographic over the full screen. Unity's Camera also
        /// handles perspective projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * HalfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
        }
    }

    public class Sprite : Object
    {
        /// <summary>The sprite's box in its own units, centred on its pivot.</summary>
        public Bounds bounds { get; private set; }

        /// <summary>A blank placeholder: the game's art is not here.</summary>
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        /// <summary>
        /// This hands out a new white Material on first access. Unity copies the renderer's shared
        /// material instead.
        /// </summary>
        public Material material { get { return mat ?? (mat = new Material()); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>The sprite's box, centred on the object, through its transform.</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector2 lo = new Vector2(float.MaxValue, float.MaxValue), hi = -lo;
                foreach (Vector2 corner in Collider2D.Box(Vector2.zero, sprite.bounds.size))
                {
                    Vector3 p = transform.TransformPoint(corner);
                    lo = new Vector2(System.Math.Min(lo.x, p.x), System.Math.Min(lo.y, p.y));
                    hi = new Vector2(System.Math.Max(hi.x, p.x), System.Math.Max(hi.y, p.y));
                }
                return new Bounds(new Vector3((lo.x + hi.x) / 2, (lo.y + hi.y) / 2, transform.position.z), new Vector3(hi.x - lo.x, hi.y - lo.y, 0));
            }
        }
    }
}
