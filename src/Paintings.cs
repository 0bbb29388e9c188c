/*
 * Keeps a painting where it was hung. While it is dragged over a PaintingsPlaceHolder its position
 * is recorded; when it attaches to such a holder it is made kinematic and put back at that
 * position.
 */
using UnityEngine;

namespace Zalmera
{
    public class Paintings : MonoBehaviour
    {
        PickController pc;

        Vector3 lastPos;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnActionDrag += HandleActionDrag;
            pc.OnWasAttached += HandleWasAttached;
        }

        void HandleActionDrag(Collider2D coll)
        {
            if (coll.tag == "PaintingsPlaceHolder")
            {
                // Updated on each drag event over the holder, so the last one before release
                // counts.
                lastPos = transform.position;
            }
        }

        void HandleWasAttached(PlaceHolder ph)
        {
            if (ph.tag == "PaintingsPlaceHolder")
            {
                pc.RigidbodyObj.isKinematic = true;
                this.transform.position = lastPos;
            }
        }
    }
}
