/*
 * Keeps the camera rig on one horizontal strip per game scene. Each scene has a Transform array
 * whose elements 0 and 1 mark the left and right limits, and element 2 is a navigator marker that
 * remembers where the view last stood. GoToScene records the previous scene, raises the load
 * event, places the scene's navigator on the first visit, then snaps this object to it.
 * ScreenScroll passes scroll deltas to MoveCamera with the current scene's limits, which moves
 * this object and copies the position back to the navigator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zalmera
{
    public class ScreenManager : MonoBehaviour
    {
        public static ScreenManager Instance;

        public Scene PreviousScene { get; set; }

        public Scene SelectedScene;

        public Transform[] limitsAquarium;
        public Transform[] limitsBathroom;
        public Transform[] limitsInside;
        public Transform[] limitsOutside;
        public Transform[] limitsTitle;

        Transform navigator;

        public GameObject YouTubeButton;

        /// <summary>
        /// Start runs after every Awake, so Instance is set before the first GoToScene call.
        /// </summary>
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            GoToScene(SelectedScene);
        }

        void MoveOnScreen(GameObject screenGUI, bool show)
        {
            // Both offsets move by the same amount, so the panel keeps its size and is pushed 2000
            // units up when hidden.
            int offsetY = show ? 0 : 2000;

            screenGUI.GetComponent<RectTransform>().offsetMax = new Vector2(0, offsetY);
            screenGUI.GetComponent<RectTransform>().offsetMin = new Vector2(0, offsetY);

        }

        void MoveCamera(float minX, float maxX, Vector2 scrollDelta)
        {
            float epsilon = .01f;
            float halfScreenWidth = Camera2D.Instance.Width / 2;

            if (Camera2D.Instance.MiddleLeft.x > minX)
            {
                if (Camera2D.Instance.MiddleRight.x < maxX)
                {
                    // Subtracting delta.x moves the view against the drag, and the clamp keeps
                    // half a screen inside each limit: limits 0 and 20 with width 10 allow x from
                    // 5.01 to 14.99.
                    transform.position = new Vector3(Mathf.Clamp((transform.position.x - (scrollDelta.x)), (minX + halfScreenWidth) + epsilon, (maxX - halfScreenWidth) - epsilon),
                                                     transform.position.y, transform.position.z);

                    // Storing the position on the navigator lets GoToScene restore it when this
                    // scene is entered again.
                    navigator.position = transform.position;
                }
            }

        }

        public void GoToScene(Scene nextScene)
        {
            float posX = 0;

            // PreviousScene is taken before SelectedScene changes at the end, so on the call from
            // Start both hold the starting scene.
            PreviousScene = SelectedScene;

            EventsManager.Instance.TriggerLoadScene(nextScene);

            switch (nextScene)
            {
                case Scene.Aquarium:

                    navigator = limitsAquarium[2];

                    posX = Mathf.Lerp(limitsAquarium[0].position.x, limitsAquarium[1].position.x, .5f);
                    break;

                case Scene.Bathroom:

                    navigator = limitsBathroom[2];

                    // Lerp with 0 returns the left limit, so the view starts with its left
                    // half-screen just inside it: left 0 and width 10 give 5.001.
                    posX = Mathf.Lerp(limitsBathroom[0].position.x, limitsBathroom[1].position.x, 0) + Camera2D.Instance.Width * .5001f;
                    break;

                case Scene.Inside:

                    navigator = limitsInside[2];

                    posX = Mathf.Lerp(limitsInside[0].position.x, limitsInside[1].position.x, .5f) + Camera2D.Instance.Width * .51f;
                    break;

                case Scene.Yard:

                    navigator = limitsOutside[2];

                    posX = Mathf.Lerp(limitsOutside[0].position.x, limitsOutside[1].position.x, 0) + Camera2D.Instance.Width * .51f;
                    break;

                case Scene.Title:

                    navigator = limitsTitle[2];

                    posX = Mathf.Lerp(limitsTitle[0].position.x, limitsTitle[1].position.x, (.5f));
                    break;

            }

            // An untagged navigator has not been placed yet. Tagging it means later visits keep
            // its stored scroll position instead of recomputing posX.
            if (navigator.tag == "Untagged")
            {
                navigator.tag = "Navigator";
                navigator.position = new Vector3(posX, transform.position.y, transform.position.z);
            }

            transform.position = navigator.position;

            SelectedScene = nextScene;
        }


        public void ScreenScroll(Vector3 scrollDelta)
        {
            switch (SelectedScene)
            {
                case Scene.Aquarium:
                    MoveCamera(limitsAquarium[0].position.x, limitsAquarium[1].position.x, scrollDelta);
                    break;
                case Scene.Bathroom:
                    MoveCamera(limitsBathroom[0].position.x, limitsBathroom[1].position.x, scrollDelta);
                    break;
                case Scene.Inside:
                    MoveCamera(limitsInside[0].position.x, limitsInside[1].position.x, scrollDelta);
                    break;
                case Scene.Yard:
                    MoveCamera(limitsOutside[0].position.x, limitsOutside[1].position.x, scrollDelta);
                    break;
                case Scene.Title:
                    MoveCamera(limitsTitle[0].position.x, limitsTitle[1].position.x, scrollDelta);
                    break;
            }
        }
    }
}
