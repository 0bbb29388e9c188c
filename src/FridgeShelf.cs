/*
 * Takes in whatever collides with the shelf: its renderers move to the S_PICK layer at the shelf's
 * default order and it becomes a child of parentGameObject.
 */
using UnityEngine;

namespace Zalmera
{
    public class FridgeShelf : MonoBehaviour
    {
        public Transform parentGameObject;
        public int defSortingOrder;
        private void OnCollisionEnter2D(Collision2D coll)
        {
            foreach (SpriteRenderer sr in coll.transform.GetComponentsInChildren<SpriteRenderer>())
            {
                sr.sortingLayerName = "S_PICK";
                sr.sortingOrder = defSortingOrder;
            }
            coll.transform.SetParent(parentGameObject);
        }
    }
}
