/*
 * While the bottle is dragged over a mouth, a full bottle picks a random clip, sets delay to the
 * clip's end time and plays it. Within the last 1.3 s the sprite turns empty, and after the end
 * the sound stops. Leaving the mouth stops the sound and clears delay so a later overlap can start
 * again. Releasing an empty bottle schedules one refill after 30 s. Attaching to a mouth drops the
 * bottle to the bottom y of the PickController above its parent.
 */
using UnityEngine;

namespace Zalmera
{
    public class MilkBootle : MonoBehaviour
    {
        public AudioClip[] clips;
        public Sprite[] sprites;

        float lastTimeActionDrag;
        Transform lastSlot;
        PickController pc;

        Collider2D targetCollider;
        float delay;
        AudioController ac;

        bool oneTime;
        Randomizer ran;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnWasAttached += HandleWasAttached;

            ran = new Randomizer(0, 2);

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, clips[0].name);
        }

        void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if (coll.tag == "MouthPlaceHolder")
            {
                // delay == 0 means no sip is in progress. For example, a 4 s clip chosen at t = 10
                // sets delay to 14. The sprite empties from t = 12.7, and the sound stops after
                // 14.
                if (delay == 0 && pc.MainSprite.sprite == sprites[0])
                {
                    ac.SoundClip = clips[ran.getRandom()];
                    delay = Time.time + ac.SoundClip.length;
                    if (ran.nrLeft == 0)
                    {
                        ran.reset();
                    }
                    ac.Play();
                }
                if (delay - 1.3f < Time.time)
                {
                    pc.MainSprite.sprite = sprites[1];
                }
                if (delay < Time.time && ac.IsPlaying)
                {
                    ac.Stop();
                }
            }

            lastTimeActionDrag = Time.time;
        }

        void HandleMouseDrag()
        {
            if (lastTimeActionDrag + 0.01f > Time.time) return;

            if (targetCollider != null)
            {
                if (!targetCollider.bounds.Contains(transform.position))
                {
                    if (ac.IsPlaying)
                        ac.Stop();
                    // Clearing delay lets the next overlap start a new sip, but only while the
                    // sprite is still full.
                    delay = 0;
                }
            }
        }

        void HandleMouseUp()
        {
            ac.Stop();
            if (oneTime == false && pc.MainSprite.sprite == sprites[1])
            {
                oneTime = true;
                // oneTime keeps repeated releases from queueing more than one refill.
                Invoke("FillTheBottle", 30);
            }
        }

        void HandleWasAttached(PlaceHolder ph)
        {
            if (ph.tag == "MouthPlaceHolder")
            {
                // Needs a PickController on the parent or one of its ancestors.
                pc.Drop(false, pc.transform.parent.GetComponentInParent<PickController>().GetYPosAtBottom);
            }
        }

        void FillTheBottle()
        {
            oneTime = false;
            pc.MainSprite.sprite = sprites[0];
        }
    }
}
