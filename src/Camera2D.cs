/*
 * Turns the main camera's viewport corners and middle edges into world points. Awake stores this
 * instance and its Camera, so other scripts can reach them through the static Instance only after
 * Awake has run.
 */
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Singleton on the main camera that gives the view's width and its corner and middle-edge points
    /// in world units.
    /// </summary>
    public class Camera2D : MonoBehaviour
    {
        /// <summary>
        /// Each Awake overwrites this, so the Camera2D that woke last is the one used.
        /// </summary>
        public static Camera2D Instance;

        Camera cam;

        void Awake()
        {
            Instance = this;
            cam = GetComponent<Camera>();
        }

        public float Width
        {
            // Takes the x distance between the top corners: TopLeft.x of -10 and TopRight.x of 10
            // give 20.
            get { return TopRight.x - TopLeft.x; }
        }

        public Vector3 TopLeft
        {
            get { return cam.ViewportToWorldPoint(new Vector3(0, 1, 0)); }
        }

        public Vector3 TopRight
        {
            get { return cam.ViewportToWorldPoint(new Vector3(1, 1, 0)); }
        }

        public Vector3 BottomLeft
        {
            get { return cam.ViewportToWorldPoint(new Vector3(0, 0, 0)); }
        }

        public Vector3 MiddleLeft
        {
            get { return cam.ViewportToWorldPoint(new Vector3(0, 0.5f, 0)); }
        }

        public Vector3 MiddleRight
        {
            get { return cam.ViewportToWorldPoint(new Vector3(1, 0.5f, 0)); }
        }
    }
}
