using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// A toy car that a character pushes: each call to Move drives it a step forward (to the right)
    /// or backward, away from the pusher.
    /// </summary>
    public class ShopCar : MonoBehaviour
    {
        public float speed = 3f;

        /// <summary>
        /// The height of the car's sprite in its own units.
        /// </summary>
        public float Height
        {
            get { return GetComponent<SpriteRenderer>().sprite.bounds.size.y; }
        }

        public void Move(MovingDirection direction, Transform pusher)
        {
            float step = speed * Time.deltaTime * (direction == MovingDirection.Forward ? 1f : -1f);
            transform.position += new Vector3(step, 0, 0);
        }
    }
}
