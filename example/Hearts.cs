/*
 * Places the hidden hearts in the world, builds the hearts bar and gift button on the camera, and
 * defines the button component the gift uses. Each heart gets a trigger, a sprite, an Animator and
 * a Heart of its type. The bar gets one image slot per HeartType value, and a click on the gift
 * goes to EventsManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zalmera.Example
{
    /// <summary>
    /// The host's stand-in for a Unity UI button: a click calls what the scene wired to it.
    /// </summary>
    public class SceneButton : MonoBehaviour, IPointerClickHandler
    {
        public Action onClick;

        /// <summary>
        /// Calls whatever action the scene stored in onClick.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick(); }
    }

    /// <summary>The hidden hearts, the hearts bar with its gift, and the objects whose place is saved.</summary>
    public partial class World
    {
        void Hearts()
        {
            Dictionary<HeartType, Vector2> places = new Dictionary<HeartType, Vector2>
            {
                { HeartType.Clock, new Vector2(84.5f, 4.3f) }, { HeartType.CookieBox, new Vector2(79.2f, 1.3f) },
                { HeartType.Blanket, new Vector2(64.5f, 0.3f) }, { HeartType.Fridge, new Vector2(95.2f, 3.6f) },
                { HeartType.BehindMask, new Vector2(60.5f, 0.3f) }, { HeartType.DrumKit, new Vector2(165, 1) },
                { HeartType.YardTubeSlider, new Vector2(149, 1.5f) }, { HeartType.Winter, new Vector2(71.5f, 0.5f) },
                { HeartType.Summer, new Vector2(65.3f, 2.5f) },
            };
            foreach (KeyValuePair<HeartType, Vector2> place in places)
            {
                GameObject go = Build.Obj("Heart" + place.Key, root.transform, place.Value.x, place.Value.y, "Untagged", Build.Hearts);
                // Obj set the local position; setting the world position afterwards puts each
                // heart at exactly the listed x and y with z -2, wherever root lies.
                go.transform.position = new Vector3(place.Value.x, place.Value.y, -2);
                Build.Box(go, 0.6f, 0.6f, true);
                // The sprite sits on a child at sorting order 960, while the trigger box stays on
                // the heart on the Hearts layer.
                Build.Sprite(Build.Obj("Heart" + place.Key + "Sprite", go.transform, 0, 0), "Heart", 0.6f, 0.6f, 960);
                go.AddComponent<Animator>();
                go.AddComponent<Heart>().Type = place.Key;
            }

            GameObject bar = Build.Obj("HeartsBar", camera.transform, -7.5f, 4.4f, "Untagged", Build.UI);
            UIHeartBar heartBar = bar.AddComponent<UIHeartBar>();
            heartBar.hearts = new List<GameObject>();
            // The slot count follows the HeartType values, not the placed hearts. Slots sit 0.6
            // apart at z 10, so slot 3 is at x 1.2.
            for (int i = 0; i < Enum.GetValues(typeof(HeartType)).Length; i++)
            {
                GameObject slot = Build.Obj("HeartSlot" + (i + 1), bar.transform, 0.6f * i, 0, "Untagged", Build.UI);
                slot.transform.localPosition = new Vector3(0.6f * i, 0, 10);
                slot.AddComponent<Image>();
                heartBar.hearts.Add(slot);
            }
            // The gift sits at x 7.5 on the camera, mirroring the bar at -7.5.
            Build.Obj("gift", camera.transform, 7.5f, 4.4f, "Untagged", Build.UI).AddComponent<SceneButton>().onClick =
                () => EventsManager.Instance.TriggerClickGiftBox();
        }
    }
}
