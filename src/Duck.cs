/*
 * Plays the duck's bouncing animation and looping sound while its assigned PlaceHolder holds
 * something, and fades both out when the holder empties. After an attach it also lifts the main
 * sprite above every sprite beneath the duck.
 */
using UnityEngine;

namespace Zalmera
{
    public class Duck : MonoBehaviour
    {
        public PlaceHolder ph;

        PickController pc;

        AudioController ac;

        void Start()
        {
            pc = GetComponent<PickController>();
            ph.OnWasAttached += HandleWasAttached;
            ph.OnWasDetached += HandleWasDetached;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Garden - Bouncing  Duck Loop", 1f, true, transform);
        }

        void HandleWasAttached(Transform obj)
        {
            GetComponent<Animator>().Play("start");
            ac.Play();
            // Deferred by Invoke so the sort runs after this call, on the child sprites as they
            // are by then.
            Invoke("SetSortingOrder", 0.001f);
        }

        void HandleWasDetached(Transform obj)
        {
            GetComponent<Animator>().CrossFade("stop", 0.5f);
            ac.Stop();
        }

        void SetSortingOrder()
        {
            // Example: renderer orders 3 and 5 give the main sprite order 6.
            int _sortOrder = -1;
            foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
            {
                if (sr.sortingOrder > _sortOrder)
                {
                    _sortOrder = sr.sortingOrder;
                }
            }

            pc.MainSprite.sortingOrder = _sortOrder + 1;
        }
    }
}
