/*
 * Switches a napkin's sprite between dropped, dragged and at-the-mouth looks from PickController
 * events, using sprites 0, 1 and 2 in that order.
 */
namespace Zalmera
{
    using UnityEngine;
    using System;

    public class Napkin : MonoBehaviour
    {

        public SpriteRenderer sr;
        public Sprite[] sprites;

        
        private PickController pc;
        private float lastTimeActionDrag;
        private Collider2D targetCollider;

        private void Start()
        {
            pc = GetComponent<PickController>();

            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnReset += HandleReset;
        }

        private void DropState(){
            sr.sprite = sprites[0];
        }
        private void DragState(){
            sr.sprite = sprites[1];
        }
        private void ToddlerState(){
            sr.sprite = sprites[2];
        }

        /// <summary>
        /// Storing the collider and the time lets HandleMouseDrag tell whether the napkin is still
        /// touching it.
        /// </summary>
        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if(coll.tag == "MouthPlaceHolder")
                ToddlerState();
            lastTimeActionDrag = Time.time;

        }
        private void HandleMouseDrag()
        {
            // While action drags keep arriving within 0.01 seconds, the mouth sprite stays; after
            // that the drag sprite returns and the target is forgotten once the napkin's position
            // leaves its bounds.
            if(lastTimeActionDrag+0.01f > Time.time){
                return;
            }

            DragState();
            if(targetCollider != null){
                if(!targetCollider.bounds.Contains(transform.position)){
                    targetCollider = null;
                }
            }
        }
        private void HandleMouseUp()   
        {
            // Releasing over the mouth keeps the mouth sprite instead of the dropped one.
            DropState();
            if(targetCollider != null){
                if(targetCollider.tag == "MouthPlaceHolder")
                    ToddlerState();
            }

        }
        private void HandleReset()
        {
            DropState();
        }

    }
}
