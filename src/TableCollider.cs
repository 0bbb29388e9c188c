/*
 * Anything colliding with the table is reparented under parentGameObject, and all its sprites,
 * hidden ones included, move to the S_PICK layer at defSortingOrder.
 */
namespace Zalmera
{
    using UnityEngine;

    public class TableCollider : MonoBehaviour
    {
        public Transform parentGameObject;
        public int defSortingOrder;

        private void OnCollisionEnter2D(Collision2D coll)
        {
            coll.transform.SetParent(parentGameObject);
            foreach (SpriteRenderer sr in coll.transform.GetComponentsInChildren<SpriteRenderer>(true)) {
                sr.sortingLayerName = "S_PICK";
                sr.sortingOrder = defSortingOrder;
            }
        }
    }
}
