/*
 * Moves a draggable mattress between a closet and floor slots. While dragging over a closet
 * collider it shows the inside sprite and fades the slot hints down. Once outside the target's
 * bounds it shows the outside sprite and fades the slots in according to distance. On release each
 * slot's Attach is tried in order. If none accepts and the closet collider is enabled, the closet
 * arranges the mattress and picking is disabled; otherwise it returns to lastSlot. Start applies
 * the inspector flags for disabled picking and a kinematic body.
 */
using UnityEngine;

namespace Zalmera
{
    public class Matress : MonoBehaviour
    {
        public Sprite inside;
        public Sprite outside;
        public Transform parentSlots;
        public Collider2D sleepCollider, closetCollider;
        public bool DisableCollidersAtStart, EnableKinematicAtStart;

        public Collider2D targetCollider;
        public Transform lastSlot;
        float lastTimeActionDrag;

        public PickController pc { get; set; }
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseUp += HandleMouseUp;

            pc.Disabled = DisableCollidersAtStart;
            pc.RigidbodyObj.isKinematic = EnableKinematicAtStart;
        }

        void InsideState()
        {
            pc.MainSprite.sprite = inside;
        }

        void OutsideState()
        {
            pc.MainSprite.sprite = outside;
        }

        void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if (coll.tag == "ClosetMatress")
            {
                // Remembers this closet so HandleMouseUp can arrange the mattress into it and
                // toggle its collider.
                closetCollider = coll;
                InsideState();

                foreach (Transform slot in parentSlots)
                {
                    SlotMatress sm = slot.GetComponent<SlotMatress>();
                    sm.HideAnim();
                }
            }

            lastTimeActionDrag = Time.time;
        }

        void HandleMouseDrag()
        {

            // The sleep collider stays off for the whole drag and comes back on only when a slot
            // accepts the mattress.
            sleepCollider.enabled = false;

            if (lastTimeActionDrag + 0.01f > Time.time) return;

            // The count includes this mattress's own PickController. More than one means something
            // pickable sits on it, and the closet is then shut as a drop target for this release.
            if (GetComponentsInChildren<PickController>().Length > 1)
            {
                closetCollider.enabled = false;
            }

            if (targetCollider != null)
            {
                if (!targetCollider.bounds.Contains(transform.position))
                {
                    OutsideState();

                    foreach (Transform slot in parentSlots)
                    {
                        SlotMatress sm = slot.GetComponent<SlotMatress>();
                        sm.ShowAnim(this);
                    }
                }
            }
        }

        void HandleMouseUp()
        {
            bool attached = false;

            // Slots are tried in child order; the first one within range that is unoccupied takes
            // the mattress.
            foreach (Transform slot in parentSlots)
            {
                SlotMatress sm = slot.GetComponent<SlotMatress>();
                attached = sm.Attach(this);


                if (attached)
                {
                    lastSlot = sm.transform;
                    sleepCollider.enabled = true;
                    break;
                }
            }

            foreach (Transform slot in parentSlots)
            {
                SlotMatress sm = slot.GetComponent<SlotMatress>();
                sm.Hide();
            }


            // The closet is chosen only when no slot took the mattress and the closet collider was
            // not disabled during the drag.
            if (!attached && closetCollider.enabled)
            {

                InsideState();

                closetCollider.GetComponent<ClosetMatress>().ArrangeMatress(this);
                pc.Disabled = true;
            }
            else
            {
                OutsideState();
                // When nothing attached and the closet is off, the mattress falls back to
                // lastSlot. That needs lastSlot set by an earlier attach or in the inspector.
                lastSlot.GetComponent<SlotMatress>().ForceToAttach(this);
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Bed Place on Floor");
            }

            // Re-enabled after every release, so the closet stays disabled for one drop only.
            closetCollider.enabled = true;
        }
    }

}
