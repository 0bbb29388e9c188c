/*
 * Picking the object up resets its rotation and raises a behind-mask heart event when the object's
 * name contains "bob". Each attachment reported by the pick controller plays the assigned clip as
 * an effect.
 */
using UnityEngine;

namespace Zalmera
{
    public class CharacterMask : MonoBehaviour
    {
        public AudioClip clip;

        PickController pc;
        void Start()
        {
            // Needs a PickController on the same object; the handlers are subscribed once here.
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnWasAttached += HandleAttached;
        }

        void HandleMouseDown()
        {
            transform.eulerAngles = Vector3.zero;
            if (name.Contains("bob"))
            {
                EventsManager.Instance.TriggerShowHeart(HeartType.BehindMask);
            }
        }

        void HandleAttached(PlaceHolder ph)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, clip.name, 1, false, false, true);
        }

    }
}
