/*
 * On pickup, turns off collisions between the bear's PolygonCollider2D and the assigned collider.
 * On hitting the ground, the pick controller reapplies its sprite sorting orders. Requires a
 * PolygonCollider2D on the same object.
 */
using UnityEngine;

namespace Zalmera
{
    public class TeddyBear : MonoBehaviour
    {
        PickController pc;
        public Collider2D ignoreCollider;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnHitGround += HandleHitGround;
            pc.OnMouseDown += HandleMouseDown;
        }

        void HandleMouseDown()
        {
            Physics2D.IgnoreCollision(GetComponent<PolygonCollider2D>(), ignoreCollider);
        }

        void HandleHitGround(Collision2D collision)
        {
            pc.SetSpritesSortingOrders();
        }
    }
}
