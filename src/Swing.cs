/*
 * Drives the swing through its parent's Animator with one looping sound. A mouse release toggles
 * the animation. PlayAnim starts it, sets IsEmpty, disables this object's colliders and polls
 * CheckForCharacter every second. Once no other PickController is left beneath the swing, the poll
 * stops everything and re-enables the colliders.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Zalmera
{
    public class Swing : MonoBehaviour
    {
        PickController pc;

        bool isAnimating;

        AudioController ac;

        public bool IsEmpty { get; set; }

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            // The integer Range picks clip 1 or 2.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Garden Swing Loop " + UnityEngine.Random.Range(1, 3), 1f, true, transform);
        }

        void HandleMouseUp()
        {
            if (!isAnimating)
            {
                ac.Play();
                transform.parent.GetComponent<Animator>().Play("start");
            }
            else
            {
                ac.Stop();
                transform.parent.GetComponent<Animator>().CrossFade("stop", 0.5f);
            }

            isAnimating = !isAnimating;
        }

        void CheckForCharacter()
        {
            // The count includes the swing's own PickController, so 1 means no other picked object
            // remains below it.
            if (GetComponentsInChildren<PickController>().Length == 1)
            {
                ac.Stop();
                IsEmpty = false;
                transform.parent.GetComponent<Animator>().CrossFade("stop", 0.5f);
                isAnimating = false;
                foreach (var col in GetComponents<Collider2D>())
                {
                    col.enabled = true;
                }
                CancelInvoke("CheckForCharacter");
            }
        }

        public void PlayAnim()
        {
            ac.Play();
            IsEmpty = true;
            transform.parent.GetComponent<Animator>().Play("start");
            isAnimating = true;
            foreach (var col in GetComponents<Collider2D>())
            {
                col.enabled = false;
            }
            // Cancelled first so repeated PlayAnim calls keep a single poll.
            CancelInvoke("CheckForCharacter");
            InvokeRepeating("CheckForCharacter", 1f, 1f);
        }
    }
}
