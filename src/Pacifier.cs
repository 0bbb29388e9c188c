/*
 * While dragged over a mouth placeholder the pacifier shows its in-mouth sprite, and outside the
 * target's bounds its out sprite. An action on a mouth plays a random sucking clip and schedules a
 * stop after twice the clip's length. Pickup, an action elsewhere and hitting the ground stop the
 * sound. Hitting the ground also restores the out sprite.
 */
using UnityEngine;
using System;


namespace Zalmera
{
    public class Pacifier : MonoBehaviour
    {
        public SpriteRenderer sr;
        public Sprite[] stateSprites;

        public AudioClip[] clips;

        PickController pc;
        Collider2D targetCollider;
        float lastTimeActionDrag;

        AudioController ac;


        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnAction += HandleMouseUpAction;
            pc.OnHitGround += HandleHitGround;

            // clips[0] only seeds the controller; the clip is swapped before each sucking sound.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, clips[0].name, 1, true, transform, true);
        }

        void HandleMouseDown()
        {
            ac.Stop();
            transform.localEulerAngles = Vector3.zero;
        }

        void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            // Any new overlap silences a sound that is already playing.
            if (ac.IsPlaying)
            {
                ac.Stop();
            }
            if (coll.tag == "MouthPlaceHolder")
            {
                InMouthState();
            }

            lastTimeActionDrag = Time.time;
        }

        void HandleMouseDrag()
        {
            // Skips drag events within 0.01 s of an overlap event, so the sprite resets only after
            // overlapping stops.
            if (lastTimeActionDrag + 0.01f > Time.time) return;
            if (targetCollider != null)
            {
                if (!targetCollider.bounds.Contains(transform.position))
                {
                    OutMouthState();
                }
            }
        }

        void HandleMouseUpAction(Collider2D coll)
        {
            if (coll.tag == "MouthPlaceHolder")
            {
                //suck
                ac.SoundClip = clips[UnityEngine.Random.Range(2, 4)];
                ac.Play();

                // Only the latest stop timer stays pending. For example, a 1.5 s clip is stopped 3
                // s after it starts.
                CancelInvoke("StopSuckingSound");
                Invoke("StopSuckingSound", ac.SoundClip.length * 2);

            }
            else
            {
                ac.Stop();
                CancelInvoke("StopSuckingSound");
            }
        }

        void HandleHitGround(Collision2D obj)
        {
            OutMouthState();
            ac.Stop();
            CancelInvoke("StopSuckingSound");
            
        }

        void InMouthState()
        {
            sr.sprite = stateSprites[1];
        }

        void OutMouthState()
        {
            sr.sprite = stateSprites[0];
        }

        void StopSuckingSound()
        {
            ac.Stop();
        }
    }
}
