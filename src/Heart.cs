/*
 * A collectible heart. It starts hidden and unclickable, and appears at its start position when
 * EventsManager raises OnShowHeart for its Type. Collect counts and saves it, moves it to the UI
 * layer and asks for the hearts menu. Half a second later CompleteAnim raises the move event.
 * AnimGoToSlot glides the heart onto a slot image, hides it again and blocks new showings for
 * delay seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Zalmera
{
    public class Heart : MonoBehaviour
    {
        public HeartType Type;

        Vector3 initPosition;

        bool canShow;

        /// <summary>
        /// Seconds before this heart may be shown again: 300 is five minutes.
        /// </summary>
        float delay = 300f;

        void Start()
        {
            canShow = true;
            GetComponent<Collider2D>().enabled = false;
            GetComponentInChildren<SpriteRenderer>().enabled = false;
            initPosition = transform.position;
            EventsManager.Instance.OnShowHeart += HandleShowHeart;
        }

        void OnDestroy()
        {
            EventsManager.Instance.OnShowHeart -= HandleShowHeart;
        }

        void HandleShowHeart(HeartType type)
        {
            // While canShow is false, show requests for this Type are dropped, not queued.
            if (Type == type && canShow)
            {
                transform.position = initPosition;
                GetComponent<Collider2D>().enabled = true;
                GetComponentInChildren<SpriteRenderer>().enabled = true;
            }
        }

        void CompleteAnim()
        {
            EventsManager.Instance.TriggerMoveHeart(gameObject);
        }

        public void Collect()
        {
            // With a full bar the heart stays visible and nothing is counted.
            if (GameManager.Instance.HeartsBarIsFull)
            {
                return;
            }

            GetComponent<BoxCollider2D>().enabled = false;

            GameManager.Instance.HeartsCollected++;
            SaveManager.Instance.SaveGame();

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Get Heart");

            SpriteRenderer sr = GetComponentInChildren<SpriteRenderer>();
            sr.sortingLayerName = "UI";
            sr.sortingOrder = 10;

            GetComponent<Animator>().Play("scale");
            EventsManager.Instance.TriggerShowHeartsMenu();

            Invoke("CompleteAnim", 0.5f);
        }

        public void AnimGoToSlot(Transform target)
        {
            StartCoroutine(YAnim(target));
        }

        IEnumerator YAnim(Transform target)
        {
            float counter = 0f;
            Vector3 from = transform.position;
            while (counter < 1f)
            {
                // The step is per frame, not per second, so about 20 frames reach the slot
                // whatever the frame rate.
                counter += 0.05f;
                transform.position = Vector3.Lerp(from, target.transform.position, counter);

                yield return null;
            }

            target.GetComponent<Image>().enabled = true;

            EventsManager.Instance.TriggerCheckHeartBar();

            // Parked below the view with its collider and sprite off, ready to be shown at
            // initPosition again.
            transform.position = new Vector3(0, -10f, 0f);
            GetComponent<Collider2D>().enabled = false;
            GetComponentInChildren<SpriteRenderer>().enabled = false;

            canShow = false;
            Invoke("InvokeRegeneration", delay);
        }

        void InvokeRegeneration()
        {
            canShow = true;
        }
    }
}
