/*
 * Disables the plate's ph collider while it is arranged in a closet, and turns it back on when the
 * plate hits or rests on the ground.
 */
namespace Zalmera
{
    using UnityEngine;

    public class Plate : MonoBehaviour
    {
        public Collider2D ph;
    
        private PickController pc;

        private float lastTimeActionDrag;
        private Collider2D targetCollider;
    
        private void Start()
        {
            pc = GetComponent<PickController>();

            pc.OnWasAttached += HandleWasAttached;
            pc.OnHitGround += HandleHitGround;
            pc.OnGround += HandleGround;

        }

        private void HandleGround(Collider2D obj)
        {
            ph.enabled = true;
        }

        private void HandleHitGround(Collision2D obj)
        {
            ph.enabled = true;
        }

        private void HandleWasAttached(PlaceHolder placeHolder)
        {
            // Only the closet placeholder changes anything; its ClosetPlates component positions
            // the plate.
            if(placeHolder.tag == "ClosetPlatesPlaceHolder"){
                placeHolder.GetComponent<ClosetPlates>().Arrange(this.transform);
                ph.enabled = false;
            }
        }
    }
}
