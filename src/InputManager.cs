/*
 * Turns left-button input into picking, clicking and map scrolling each frame. On press it first
 * ray-checks the UI layer and stops if anything is hit. Otherwise it chooses the pickable under
 * the pointer with the highest sprite sortingOrder and forwards MouseDown, MouseDrag and MouseUp
 * to it across the press. With no pickable it tries an IClickable and a Heart instead. A drag that
 * began on no pickable scrolls the screen through ScreenManager and records the horizontal steps,
 * which keep the scroll going after release.
 */
using UnityEngine;
using System;

namespace Zalmera
{
    [RequireComponent(typeof(ScreenManager))]
    public class InputManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the most recently awoken instance, so other scripts reach the input
        /// state through it.
        /// </summary>
        public static InputManager Instance;

        public LayerMask pickLayer;
        public LayerMask heartsLayer;
        public LayerMask heartsMaskLayer;
        public LayerMask clickLayer;
        public LayerMask IgnoreUILayer;

        /// <summary>
        /// When true, TopMost.MouseDrag is only called on frames where the pointer moved in screen
        /// pixels.
        /// </summary>
        public bool updateOnMoveOnly;
        /// <summary>
        /// When true, held-button frames return early, so no dragging, map scroll or edge scroll
        /// happens.
        /// </summary>
        public bool DoNotSlide;

        /// <summary>
        /// Chosen at press and kept until release, where it gets MouseUp and OnDrop and is then
        /// cleared.
        /// </summary>
        public IPickable TopMost { get; set; }
        public Vector3 GetMousePosition { get { return Camera.main.ScreenToWorldPoint(Input.mousePosition); } }
        public bool Disable { get; set; }

        private IPickable[] pickables;
        private RaycastHit2D[] hits;
        private RaycastHit2D[] hitsUI;
        private Vector2 currentPosition = new Vector2();
        private Vector2 deltaPosition;
        private Vector2 lastPosition;
        private Vector2 lastCameraPosition;
        private float translateSpeed = 10f;

        private IClickable clickedObject; //for clicking camomachines

        private FixedScrollQueue scrollInertiaHistory = new FixedScrollQueue(15); //inertia scroll history

        /// <summary>
        /// Invoked on release with the dropped pickable's GameObject; the cast requires the
        /// IPickable to be a MonoBehaviour.
        /// </summary>
        public Action<GameObject> OnDrop;

        private void Awake()
        {
            Instance = this;
        }

        void Update()
        {
            if (Disable)
                return;

            // Runs only on frames with no left-button activity, continuing a map drag with the
            // recorded history.
            if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
            {
                // Movement of this object since the previous idle frame, as last minus current
                // position; its x goes back into the history so the inertia follows the actual
                // scroll.
                var delta = lastCameraPosition - (Vector2)transform.position;

                if (scrollInertiaHistory.HasScrollHistory())
                {
                    var average = scrollInertiaHistory.AverageInertia();

                    Vector3 deltaInertia = new Vector3(average, 0, 0); // calculate delta with inertia

                    // Damps the scroll to a fifth of the average: an average of 2 units per frame
                    // scrolls 0.4 this frame.
                    deltaInertia.x /= 5f;

                    ScreenManager.Instance.ScreenScroll(deltaInertia); //apply inertia scroll

                    scrollInertiaHistory.EnqueueFloat(delta.x);
                }

                lastCameraPosition = transform.position;
            }


            if (Input.GetMouseButtonDown(0))
            {
                hitsUI = Utilities.Ray2DAll(IgnoreUILayer);

                if (hitsUI.Length > 0) //skip hits to whole game because clicked UI
                    return;

                // A new press cancels any inertia left from the previous drag.
                scrollInertiaHistory.Clear();

                lastPosition = Input.mousePosition;

                // Highest sortingOrder among all sprites of every pickable under the pointer wins;
                // on equal orders the first one found stays.
                int topSortingOrder = int.MinValue;

                hits = Utilities.Ray2DAll(pickLayer);

                foreach (var item in hits)
                {
                    PickController pick = item.collider.GetComponent<PickController>();

                    foreach (var sprite in pick.SpritesObj) //Find topmost item
                    {
                        if (sprite != null)
                        {
                            if (sprite.sortingOrder > topSortingOrder)
                            {
                                topSortingOrder = sprite.sortingOrder;

                                TopMost = pick;
                            }
                        }
                    }
                }

                if (TopMost != null)
                {
                    TopMost.MouseDown();
                }
                else
                {
                    // Clickables and hearts are only checked when no pickable was hit, so picking
                    // takes priority over both.
                    var hitClick = Utilities.Ray2D(clickLayer);

                    if (hitClick.collider != null)
                    {
                        clickedObject = hitClick.collider.GetComponent<IClickable>();
                    }

                    if (clickedObject != null)
                    {
                        clickedObject.MouseDown();
                    }

                    RaycastHit2D hitHearts = Utilities.Ray2D(heartsLayer);
                    if (hitHearts.collider != null)
                    {
                        hitHearts.collider.GetComponent<Heart>().Collect();
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (DoNotSlide)
                    return;

                if (hitsUI.Length > 0) //skip hits to whole game because clicked UI
                    return;

                currentPosition = Input.mousePosition;

                // World-space pointer movement since last frame drives the map scroll;
                // deltaPosition is the same step in screen pixels, used for the move check.
                Vector3 inertia = Camera.main.ScreenToWorldPoint(currentPosition) - Camera.main.ScreenToWorldPoint(lastPosition);
                deltaPosition = currentPosition - lastPosition;

                lastPosition = currentPosition;

                bool check = !updateOnMoveOnly || deltaPosition != Vector2.zero; //move or not check

                if (TopMost != null && check)
                {
                    TopMost.MouseDrag();
                }

                // hits comes from the press frame, so the map scrolls only when the press landed
                // on no pickable.
                if (hits.Length == 0)
                {
                    ScreenManager.Instance.ScreenScroll(inertia); //scroll map
                    scrollInertiaHistory.EnqueueFloat(inertia.x); //collect history
                }

                if (TopMost != null)
                {
                    // Edge scroll: past 92% of viewport width scrolls one way, below 10% the
                    // other, at translateSpeed per second; with deltaTime 0.02 that is 0.2 units a
                    // frame.
                    float scrollZonePercent = 0.08f;

                    if (Camera.main.WorldToViewportPoint(Utilities.MousePosition).x > 1 - scrollZonePercent)
                    {
                        ScreenManager.Instance.ScreenScroll(-Vector3.right * Time.deltaTime * translateSpeed);
                    }
                    else if (Camera.main.WorldToViewportPoint(Utilities.MousePosition).x < 0.1f)
                    {
                        ScreenManager.Instance.ScreenScroll(Vector3.right * Time.deltaTime * translateSpeed);
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Resetting here keeps the release frame's movement out of the first idle delta.
                lastCameraPosition = transform.position;

                if (TopMost != null)
                {
                    TopMost.MouseUp();

                    if (OnDrop != null)
                        OnDrop(((MonoBehaviour)TopMost).gameObject);

                    TopMost = null;
                }

                if (clickedObject != null)
                {
                    clickedObject.MouseUp();
                    clickedObject = null;
                }

                lastPosition = Vector2.zero;
            }
        }
    }

}
