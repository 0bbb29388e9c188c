/*
 * Turns the spawner's own box collider off while its PlaceHolder holds an object and back on when
 * the object leaves, and draws the attached object at the box's sorting order.
 */
using UnityEngine;

namespace Zalmera
{
    public class CookieTop : MonoBehaviour
    {
        public SpriteRenderer box;

        BoxCollider2D spawnerBoxCollider;

        PlaceHolder ph;

        void Start()
        {
            spawnerBoxCollider = GetComponent<BoxCollider2D>();
            ph = GetComponent<PlaceHolder>();
            ph.OnWasAttached += HandleWasAttached;
            ph.OnWasDetached += HandleWasDetached;
        }

        void HandleWasAttached(Transform obj)
        {
            spawnerBoxCollider.enabled = false;
            // Only the first SpriteRenderer found in the attached object gets the box's order.
            obj.GetComponentInChildren<SpriteRenderer>().sortingOrder = box.sortingOrder;
        }

        void HandleWasDetached(Transform obj)
        {
            spawnerBoxCollider.enabled = true;
        }
    }
}
