/*
 * Hangs the chair from a swing bar. While dragged over a SwingPlaceHolder, it moves the bar's
 * first child along x as a pivot that follows the mouse within the limits, sits at that pivot and
 * shows the ropes. Leaving the placeholder hides the ropes and rearms the first-hover setup.
 * Placeholder attach plays the "play" animation, and detach cross-fades to "default".
 */
using System.Linq;
using UnityEngine;

namespace Zalmera
{
    public class RockingChair : MonoBehaviour {

        public GameObject[] ropes;

        float lastMousePosX;

        public PlaceHolder ph;

        /// <summary>
        /// World x range the pivot, and so the chair, may take.
        /// </summary>
        float[] limits = new float[2] { 141f, 158f };

        Collider2D targetCollider;
        float lastTimeActionDrag;

        PickController pc;


        // Use this for initialization
        void Start()
        {

            pc = GetComponent<PickController>();

            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;

            ph.OnWasAttached += HandleWasAttached;
            ph.OnWasDetached += HandleWasDetached;


        }

        private void HandleActionDrag(Collider2D coll)
        {

            targetCollider = coll;

            if (coll.tag == "SwingPlaceHolder")
            {
                var pivot = coll.transform.GetChild(0);

                // oneTime marks that the chair is hanging. The first hover snaps the pivot to the
                // clamped mouse x and shows the ropes.
                if (!oneTime)
                {
                    oneTime = true;
                    // For example, a mouse at x 170 clamps to 158.
                    lastMousePosX = Mathf.Clamp(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, limits[0], limits[1]);
                    pivot.position = new Vector3(lastMousePosX, pivot.position.y, pivot.position.z);

                    foreach (var rope in ropes)
                    {
                        rope.SetActive(true);
                    }
                }

                AtachToBar(pivot);
            }

            lastTimeActionDrag = Time.time;
        }

        bool oneTime = false;

        private void HandleMouseDrag()
        {

            // Skipped while action drags are still arriving, so leaving is judged only after they
            // stop.
            if (lastTimeActionDrag + 0.01f > Time.time)
            {
                return;
            }

            if (targetCollider != null)
            {

                if (!targetCollider.bounds.Contains(transform.position))
                {
                    // The guard makes the ropes hide once per exit.
                    if (oneTime)
                    {
                        oneTime = false;

                        foreach (var rope in ropes)
                        {
                            rope.SetActive(false);
                        }
                    }
                }

            }
        }

        void HandleWasAttached(Transform obj)
        {
            GetComponent<Animator>().Play("play");

        }

        void HandleWasDetached(Transform obj)
        {
            GetComponent<Animator>().CrossFade("default", 0.5f);
        }

        void AtachToBar(Transform pivot)
        {

            // Moves the pivot by the mouse's x change since the last call, clamped to the limits.
            // For example, pivot 150, last mouse 150 and mouse now 160 puts the pivot at 158.
            pivot.position = new Vector3(Mathf.Clamp(pivot.position.x + (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - lastMousePosX), limits[0], limits[1]), pivot.position.y, pivot.position.z);
            transform.position = pivot.position;
            // Stores the raw mouse x, so moving back from beyond a limit moves the pivot at once
            // instead of using up the overshoot first.
            lastMousePosX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }

    }

}
