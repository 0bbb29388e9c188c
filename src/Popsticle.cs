/*
 * Moves a popsicle's sprite down into the mouth while it overlaps a mouth placeholder, lifts it
 * back out when dragged away, and centres it on release. A mouse press stands it upright, and
 * hitting anything whose name lacks Fridge lays it on its side at 90 degrees.
 */
namespace Zalmera
{
    using UnityEngine;
    using System;

    public class Popsticle : MonoBehaviour
    {
        private float lastTimeActionDrag;
        private Collider2D targetCollider;

        private PickController pc;
    
        private void Start()
        {
            pc = GetComponent<PickController>();

            pc.OnMouseDown += HandleMouseDown;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnHitGround += HandleHitGround;
        }

        private void HandleMouseDown()
        {
            transform.eulerAngles = Vector3.zero;
        }
        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if(coll.tag == "MouthPlaceHolder"){
                pc.MainSprite.transform.localPosition = Vector3.up*-0.3f;
            }
            lastTimeActionDrag = Time.time;
        }
        private void HandleMouseDrag()
        {
            // Skipped for 0.01 seconds after each action drag, so the upward offset only applies
            // once overlap events stop.
            if(lastTimeActionDrag+0.01f > Time.time){
                return;
            }
            if(targetCollider != null){
                var bounds = targetCollider.bounds;
                // The position is turned into a Vector2, so z becomes 0 and only x and y decide
                // the containment test.
                if(!bounds.Contains(new Vector2(transform.position.x,transform.position.y))){
                    pc.MainSprite.transform.localPosition = Vector3.up*0.3f;
                }
            }
        }
        private void HandleMouseUp()
        {
            // Clearing the offset undoes both the -0.3 mouth position and the 0.3 drag position.
            pc.MainSprite.transform.localPosition = Vector3.zero;
        }
        private void HandleHitGround(Collision2D collision)
        {
            if(!collision.collider.name.Contains("Fridge")){
                transform.eulerAngles = new Vector3(0,0,90);
            }
        }

        private void HandleGround(Collider2D collider)
        {
            if(!collider.name.Contains ("Fridge")){
                transform.eulerAngles = new Vector3(0,0,90);
            }
        }

        private void EnableKinematic()
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }
}
