/*
 * When the object is picked up, its PolygonCollider2D stops colliding with each collider in
 * ignoreColliders. When it hits the ground, its PickController recomputes the sprite sorting
 * orders.
 */
using UnityEngine;

namespace Zalmera
{
    public class IgnoreColliders : MonoBehaviour
    {
        public Collider2D[] ignoreColliders;

        PickController pc;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnHitGround += HandleHitGround;
            pc.OnMouseDown += HandleMouseDown;
        }

        void HandleMouseDown()
        {
            foreach (var item in ignoreColliders)
            {
                Physics2D.IgnoreCollision(GetComponent<PolygonCollider2D>(), item);
            }
        }

        void HandleHitGround(Collision2D collision)
        {
            pc.SetSpritesSortingOrders();
        }
    }
}
