/*
 * Handles a tissue dragged to the tissue placeholder. While over a placeholder whose
 * SpawnerPlaceHolder counter is 0 the tissue shows sprites[1], moving out restores sprites[0], and
 * dropping it there resets the spawner and destroys the tissue. A tissue landing on an object
 * whose name contains Tissue Shelf is reparented to that object's parent.
 */
using UnityEngine;

namespace Zalmera
{
    public class Tissue : MonoBehaviour
    {
        public Sprite[] sprites;
        PickController pc;
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnHitGround += HandleHitGround;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnAction += HandleAction;
        }

        private void HandleHitGround(Collision2D coll)
        {
            if (coll != null && coll.gameObject.name.Contains("Tissue Shelf"))
            {
                transform.SetParent(coll.transform.parent);
            }
        }
        float lastTimeActionDrag;
        Collider2D targetCollider;
        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if (coll.tag == "TissuePlaceHolder" && coll.GetComponent<SpawnerPlaceHolder>() != null && coll.GetComponent<SpawnerPlaceHolder>().counter == 0)
            {
                pc.MainSprite.sprite = sprites[1];
            }
            lastTimeActionDrag = Time.time;
        }
        private void HandleMouseDrag()
        {
            // Ignores mouse-drag ticks within 0.01 s of an action drag so the sprite does not
            // flick back while still over the target.
            if(lastTimeActionDrag + .01f > Time.time){
                return;
            }
            
            if(targetCollider != null){
                if(!targetCollider.bounds.Contains(new Vector2(transform.position.x, transform.position.y)))
                {
                    pc.MainSprite.sprite = sprites[0];
                }
            }
        }
        private void HandleAction(Collider2D coll)
        {
            if (coll != null && coll.tag == "TissuePlaceHolder" && coll.GetComponent<SpawnerPlaceHolder>() != null && coll.GetComponent<SpawnerPlaceHolder>().counter == 0)
            {
                coll.GetComponent<SpawnerPlaceHolder>().Reset();
                Destroy(this.gameObject);
            }
        }
    }
}
