/*
 * Makes a dropped ball settle. It listens to its PickController and plays a drop sound on every
 * ground contact. It keeps a bounce speed in lastVelocity: HandleMouseUp sets a starting speed
 * from the release height, and HandleHitGround lowers it after each softer bounce.
 */
using UnityEngine;

namespace Zalmera
{
    public class BeachBall : MonoBehaviour
    {
        PickController pc;

        float lastVelocity;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnGround += HandleGround;
            pc.OnHitGround += HandleHitGround;
            pc.OnMouseDown += HandleMouseDown;
            pc.OnMouseUp += HandleMouseUp;
        }

        void HandleMouseDown()
        {

        }

        /// <summary>
        /// A release below y 0 sets 25 and a release above y 4 sets 100; between them the previous
        /// value stays.
        /// </summary>
        void HandleMouseUp()
        {
            if (transform.position.y < 0)
            {
                lastVelocity = 25;
            }
            else if (transform.position.y > 4)
            {
                lastVelocity = 100;
            }
        }

        void HandleGround(Collider2D coll)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Beach Ball - Drop", parentObj: transform);
        }

        void HandleHitGround(Collision2D coll)
        {
            // Both speeds are rounded up and made positive. Example: stored 25, a hit at 12 gives
            // 12 < 26, so there is no freeze and the stored speed becomes 12. A later hit at 13
            // meets 13 >= 13 and makes the body kinematic.
            int rel = Mathf.Abs(Mathf.CeilToInt(coll.relativeVelocity.y));
            int last = Mathf.Abs(Mathf.CeilToInt(lastVelocity));
            if (rel >= last + 1)
            {
                pc.RigidbodyObj.isKinematic = true;
            }

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Beach Ball - Drop", parentObj: transform);

            if (rel < lastVelocity)
            {
                lastVelocity = rel;
            }
        }
    }
}
