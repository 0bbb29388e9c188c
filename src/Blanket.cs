/*
 * Switches a blanket between its plain sprite (stateSprites[0]) and its laid-on sprite
 * (stateSprites[1]) in response to events raised by the PickController on the same object. While
 * the blanket is dragged over a collider tagged BlanketPlaceHolder that has exactly one child, the
 * laid-on look is scheduled for 0.1 s later. A target with more than one child, a reset, a ground
 * hit, or touching ground while unparented cancels that pending call and restores the plain look.
 * Drag ticks compare the blanket's position with the last target's bounds to drop the laid-on look
 * once it moves off.
 */
using UnityEngine;

namespace Zalmera
{
    public class Blanket : MonoBehaviour
    {
        #region Fields And Properties
        public SpriteRenderer sr;
        public Sprite[] stateSprites;
        private PickController pc;
        private Collider2D targetCollider;
        /// <summary>
        /// Time of the last action-drag callback; HandleMouseDrag skips its bounds check for 0.01 s
        /// after it so a tick right after an action drag does not revert the state that was just
        /// chosen.
        /// </summary>
        private float lastTimeActionDrag;
        #endregion

        #region Start + Callbacks
        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnReset += HandleReset;
            pc.OnAction += HandleMouseUpAction;
            pc.OnHitGround += HandleHitGround;
            pc.OnGround += HandleGround;
        }

        private void HandleMouseDown()
        {
            // Only an object whose name contains the character 3 raises the blanket heart, and it
            // does so on every press.
            if(name.Contains("3"))
            {
                EventsManager.Instance.TriggerShowHeart(HeartType.Blanket);
            }
        }

        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;

            if(coll.tag == "BlanketPlaceHolder")
            {
                if(coll.transform.childCount == 1)
                {
                   // Each drag tick queues another OnState run; CancelInvoke("OnState") elsewhere
                   // removes all of the queued runs at once.
                   Invoke("OnState", 0.1f);
                }
                else
                    if(coll.transform.childCount > 1)
                {
                    CancelInvoke("OnState");
                    NotOnState();
                }
            }
            else
                if(coll.transform.childCount > 1)
            {
                CancelInvoke("OnState");
                NotOnState();
            }
            lastTimeActionDrag = Time.time;
        }

        private void HandleMouseDrag()
        {
            if(lastTimeActionDrag + 0.01f > Time.time)
            {
                return;
            }

            if(targetCollider != null)
            {
                // Bounds are the collider's world-space axis-aligned box, so only the blanket's
                // pivot point is tested, not its sprite's extent.
                if(!targetCollider.bounds.Contains(transform.position))
                {
                    NotOnState();
                }
            }
        }

        private void HandleMouseUpAction(Collider2D coll)
        {
            if(coll.tag == "BlanketPlaceHolder")
            {
                if(coll.transform.childCount == 1)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Blanket Put On");
                }
                else
                    if(coll.transform.childCount > 1)
                {
                    CancelInvoke("OnState");
                    NotOnState();
                }
            }
            else
                if(coll.transform.childCount > 1)
            {
                CancelInvoke("OnState");
                NotOnState();
            }
        }

        public void HandleReset()
        {
            CancelInvoke("OnState");
            NotOnState();
        }

        private void HandleHitGround(Collision2D coll)
        {
            pc.SetSpritesSortingOrders();
           CancelInvoke("OnState");
            NotOnState();
        }

        private void HandleGround(Collider2D obj)
        {
            // Only a blanket with no parent reverts here; one parented under something keeps its
            // current look.
            if(transform.parent == null)
            {
                CancelInvoke("OnState");
                NotOnState();
            }
        }
        #endregion

        #region Methods
        private void OnState()
        {
            sr.sprite = stateSprites[1];
            // The laid-on state also zeroes the rotation so the blanket sits level.
            transform.eulerAngles = Vector3.zero;
        }

        private void NotOnState()
        {
            sr.sprite = stateSprites[0];
        }
        #endregion
    }
}
