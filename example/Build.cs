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

        public AudioClip[] Clips { get { return clips.ToArray(); } }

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
