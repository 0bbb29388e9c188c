using System.Collections.Generic;
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>
    /// Helpers that make objects as a scene's inspector would hold them. Sprites and clips are blank
    /// placeholders with a name and a size or length.
    /// </summary>
    public class Build
    {
        public const int Interact = 8, Freeze = 9, Pick = 10, Click = 11, Hearts = 12, UI = 13;

        readonly List<AudioClip> clips = new List<AudioClip>();
        readonly List<AudioClip> music = new List<AudioClip>();

        public AudioClip[] Clips { get { return clips.ToArray(); } }
        public AudioClip[] Music { get { return music.ToArray(); } }

        /// <summary>A music clip, which the SoundManager looks up among its backgrounds.</summary>
        public AudioClip Song(string name, float length)
        {
            AudioClip clip = new AudioClip(name, length);
            music.Add(clip);
            return clip;
        }

        public static void Layers()
        {
            LayerMask.SetLayerName(Interact, "L_INTERACT");
            LayerMask.SetLayerName(Freeze, "L_FREEZE");
            LayerMask.SetLayerName(Pick, "L_PICK");
            LayerMask.SetLayerName(Click, "L_CLICK");
            LayerMask.SetLayerName(Hearts, "L_HEARTS");
            LayerMask.SetLayerName(UI, "L_UI");
        }

        public static GameObject Obj(string name, Transform parent, float x, float y, string tag = "Untagged", int layer = 0)
        {
            GameObject go = new GameObject(name);
            go.tag = tag;
            go.layer = layer;
            if (parent != null) go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static SpriteRenderer Sprite(GameObject go, string sprite, float width, float height, int order = 0)
        {
            SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
            sr.sprite = new Sprite(sprite, width, height);
            sr.sortingOrder = order;
            return sr;
        }

        public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>
        /// A prop the player can pick: a sprite, a solid polygon, a trigger box for the pointer, and a
        /// PickController that sorts it by height at start.
        /// </summary>
        public static PickController Prop(string name, Transform parent, float x, float y, float width, float height, string targetTag,
            bool childSprite = false)
        {
            GameObject go = Obj(name, parent, x, y, "Untagged", Pick);
            SpriteRenderer sr = Sprite(childSprite ? Obj(name + "Sprite", go.transform, 0, 0) : go, name, width, height);
            go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-width / 2, -height / 2), new Vector2(width / 2, -height / 2),
                new Vector2(width / 2, height / 2), new Vector2(-width / 2, height / 2) };
            PickController pc = go.AddComponent<PickController>();
            BoxCollider2D box = go.GetComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = true;
            pc.MainSprite = sr;
            pc.targetTag = targetTag;
            pc.interactLayers = (1 << 0) | (1 << Freeze);
            pc.setOrderAtStart = true;
            return pc;
        }

        /// <summary>A trigger on L_INTERACT with a child point, for the scripts that read GetChild(0).</summary>
        public static GameObject Spot(string name, Transform parent, float x, float y, float width, float height, string tag,
            float pointY = 0)
        {
            GameObject go = Obj(name, parent, x, y, tag, Interact);
            Box(go, width, height, true);
            Obj(name + "Point", go.transform, 0, pointY);
            return go;
        }

        /// <summary>A drop spot on L_INTERACT with a pivot child where attached objects sit.</summary>
        public static PlaceHolder Holder(string name, Transform parent, float x, float y, float width, float height, string tag,
            bool attach = true, bool acceptMultiObjs = false)
        {
            GameObject go = Obj(name, parent, x, y, tag, Interact);
            Box(go, width, height, true);
            PlaceHolder ph = go.AddComponent<PlaceHolder>();
            ph.attach = attach;
            ph.acceptMultiObjs = acceptMultiObjs;
            ph.pivot = Obj("pivot", go.transform, 0, 0).transform;
            return ph;
        }

        /// <summary>A solid surface tagged Collider.</summary>
        public static GameObject Surface(string name, Transform parent, float x, float y, float width, float height, int layer = 0)
        {
            GameObject go = Obj(name, parent, x, y, "Collider", layer);
            Box(go, width, height);
            return go;
        }

        public static Sprite[] Sprites(string name, int count, float width, float height)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++) sprites[i] = new Sprite(name + i, width, height);
            return sprites;
        }

        /// <summary>A clip the SoundManager can find by name.</summary>
        public AudioClip Clip(string name, float length = 1)
        {
            AudioClip clip = clips.Find(c => c.name == name);
            if (clip == null)
            {
                clip = new AudioClip(name, length);
                clips.Add(clip);
            }
            return clip;
        }

        public void AddClips(float length, params string[] names)
        {
            foreach (string name in names) Clip(name, length);
        }
    }
}
