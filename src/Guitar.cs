/*
 * The guitar's looped track starts muted and reacts to drag events from its PickController.
 * Hovering over a hand placeholder turns it to the in-hand angle while it stays silent. Dragging
 * out of the last overlapped collider straightens it. An action on a right hand makes it play. An
 * action on a left hand also plays it and schedules a move to the right-hand placeholder next to
 * it. Picking the guitar up cancels that pending move and mutes it.
 */
using UnityEngine;

namespace Zalmera
{
    public class Guitar : MusicalInstrument
    {
        public Vector3 inHandAndgle;

        PickController pc;
        Collider2D targetCollider;
        float lastTimeActionDrag;

        AudioController ac;
        Collider2D rightHandColl;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnAction += HandleAction;

            pc.OnMouseDown += HandleMouseDown;
            pc.OnMouseUp += HandleMouseUp;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Band - Guitar", 0, true, transform, true);
            ac.Play();
        }

        void HandleMouseDown()
        {
            // Cancels a hand switch still pending from an earlier drop, so a new pickup is not
            // pulled back into a hand.
            CancelInvoke("PutGuitarInRightHand");
            rightHandColl = null;
            ac.Volume = 0;
        }

        void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;


            // Hovering only previews the pose: PutInHand(0) rotates the guitar but keeps it
            // silent.
            if (coll.tag == "RightHandPlaceHolder" || coll.tag == "LeftHandPlaceHolder")
            {
                //put the guitar in hand
                PutInHand(0);

            }
            lastTimeActionDrag = Time.time;
        }

        void HandleMouseDrag()
        {
            HasAnArtist = false;

            // Drag events within 0.01 s of the last action drag are skipped, so the reset below
            // runs only after overlap events stop.
            if (lastTimeActionDrag + 0.01f > Time.time) return;

            if (targetCollider != null)
            {
                // targetCollider is only replaced, not cleared, so this checks the last collider
                // overlapped.
                if (!targetCollider.bounds.Contains(transform.position))
                {
                    transform.localEulerAngles = Vector3.zero;
                }
            }
        }

        void HandleAction(Collider2D coll)
        {
            if (coll.tag == "RightHandPlaceHolder")
            {
                //artist
                HasAnArtist = true;
                ac.Volume = 1;

            }
            else if (coll.tag == "LeftHandPlaceHolder")
            {
                //artist
                HasAnArtist = true;
                ac.Volume = 1;

                // The move is deferred through Invoke, so a mouse-down in between can still cancel
                // it in HandleMouseDown.
                rightHandColl = coll;

                Invoke("PutGuitarInRightHand", 0.01f);
            }


        }

        void HandleMouseUp()
        {
            if (transform.parent == null)
            {
                // An unparented guitar lies at -95 degrees after release.
                transform.eulerAngles = new Vector3(0, 0, -95);
            }
        }

        void HandleMouseUpAction(Collider2D coll)
        {
            if (coll.tag == "RightHandPlaceHolder")
            {
                PutInHand(1);
            }
        }

        public void PutInHand(float soundVolume)
        {
            ac.Volume = soundVolume;
            RotateInHand();

        }

        public void RotateInHand()
        {
            transform.localEulerAngles = new Vector3(0, 0, -90);
        }

        void PutGuitarInRightHand()
        {
            Collider2D rightColl = GetRightHandPlaceHolder(rightHandColl);
            if (rightColl != null)
            {
                transform.SetParent(rightColl.transform);
                transform.position = rightColl.transform.position;
            }
        }

        Collider2D GetRightHandPlaceHolder(Collider2D coll)
        {
            // Searches every collider under the hand's parent, the parent included, and returns
            // the first one tagged as the right hand. With none found it returns null, and
            // PutGuitarInRightHand leaves the guitar where it is.
            Collider2D[] collList = coll.transform.parent.GetComponentsInChildren<Collider2D>();

            foreach (Collider2D item in collList)
            {
                if (item.tag == "RightHandPlaceHolder")
                {
                    return item;
                }
            }
            return null;
        }
    }
}
