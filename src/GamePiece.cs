/*
 * Each drag event steps the piece's local x 0.1 toward the mouse, clamped to -2..2. Its local y is
 * held in 1.4..1.5 and z is set to 0. The position at press time is stored in lastPos.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class GamePiece : MonoBehaviour
    {
        public float percentage;
        public Transform points;

        PickController pc;
        Transform[] pointsList;
        Vector3 lastPos;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseDown += HandleMouseDown;

        }

        void HandleMouseDrag()
        {
            // The mouse is converted to world space and compared with the world x, but the step is
            // applied to the local x.
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float addX = 0;
            // Within 0.1 of the cursor no step is made. For example, a piece at x 0.5 with the
            // cursor at 1.0 moves to 0.6 on this event.
            if (Mathf.Abs(transform.position.x - pos.x) < 0.1f)
            {
                addX = 0;
            }
            else if (transform.position.x < pos.x)
            {
                addX = 0.1f;
            }
            else
            {
                addX = -0.1f;
            }
            transform.localPosition = new Vector3(
                Mathf.Clamp(transform.localPosition.x + addX, -2, 2),
                Mathf.Clamp(transform.localPosition.y, 1.4f, 1.5f), 0);
        }

        void HandleMouseDown()
        {
            lastPos = transform.position;
        }

        /// <summary>
        /// Raises counter to 1 at 0.2 per second, about five seconds, then starts itself again.
        /// </summary>
        IEnumerator YAnim()
        {
            float counter = 0;
            while (counter < 1)
            {
                counter = Mathf.Clamp(counter + Time.deltaTime * 0.2f, 0, 1);
                yield return null;
            }

            StartCoroutine(YAnim());
        }

    }

}
