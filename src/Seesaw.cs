/*
 * Moves a seesaw according to how full its PlaceHolders are, reading index 0 and index 1 as two
 * seats. Each attach or detach stops the running coroutine and starts a new one. With every seat
 * filled it rocks without end to a looping clip; otherwise it tilts toward the filled seat to a
 * one-shot clip. clips needs two entries: index 0 for tilting and index 1 for rocking.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class Seesaw : MonoBehaviour
    {
        public AudioClip[] clips;

        public PlaceHolder[] placeHolders;

        PickController pc;

        AudioController ac;

        void Start()
        {
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, clips[0].name, 1f, false, transform, true);
            pc = GetComponent<PickController>();

            foreach (var ph in placeHolders)
            {
                ph.OnWasAttached += HandleWasAttached;
                ph.OnWasDetached += HandleWasDetached;
            }
        }

        void HandleWasAttached(Transform obj)
        {
            bool balance = true;

            // The new rider's local rotation is cleared so it sits at the seesaw's angle.
            obj.localEulerAngles = Vector3.zero;

            foreach (var ph in placeHolders)
            {
                if (ph.IsEmpty)
                {
                    balance = false;
                }
            }

            // Only one motion may run at a time; without this, a tilt and a rock would both write
            // the angle.
            StopAllCoroutines();
            if (balance)
            {
                StartCoroutine(YAnimBalance());
                ac.Loop = true;
                ac.SoundClip = clips[1];
                ac.Play();
            }
            else
            {
                ac.Loop = false;
                ac.SoundClip = clips[0];
                ac.Play();
                // A filled seat 0 tilts to 190 degrees and a filled seat 1 to 170; seat 0 is
                // checked first, and with neither filled the angle stays.
                if (!placeHolders[0].IsEmpty)
                {
                    StartCoroutine(YAnimBalanceToLeft());
                }
                else if (!placeHolders[1].IsEmpty)
                {
                    StartCoroutine(YAnimBalanceToRight());
                }
            }
        }

        void HandleWasDetached(Transform obj)
        {
            ac.Stop();

            StopAllCoroutines();
            // After a detach only a seat that still holds something sets the tilt; an empty seesaw
            // keeps its last angle and stays silent.
            if (!placeHolders[0].IsEmpty)
            {
                StartCoroutine(YAnimBalanceToLeft());
            }
            else if (!placeHolders[1].IsEmpty)
            {
                StartCoroutine(YAnimBalanceToRight());
            }
        }

        IEnumerator YAnimBalance()
        {
            float counter = 0f;

            float rotZ = transform.localEulerAngles.z;
            // localEulerAngles.z is read in the range 0 to 360. A start above 180 swings to 170,
            // otherwise to 190, so each pass reverses the one before. Example: from 190 it moves
            // to 170 in about one second, then restarts from 170 and moves to 190.
            if (rotZ > 180f)
            {
                // 180 - 360
                while (counter < 1f)
                {
                    counter = Mathf.Clamp(counter + Time.deltaTime, 0f, 1f);
                    transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(rotZ, 170f, counter));
                    yield return null;
                }
            }
            else
            {
                // 0 - 180
                while (counter < 1f)
                {
                    counter = Mathf.Clamp(counter + Time.deltaTime, 0f, 1f);
                    transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(rotZ, 190f, counter));
                    yield return null;
                }
            }

            // Restarts itself after every swing, so rocking continues until StopAllCoroutines.
            StartCoroutine(YAnimBalance());
        }

        IEnumerator YAnimBalanceToRight()
        {
            float counter = 0f;

            float rotZ = transform.localEulerAngles.z;

            while (counter < 1f)
            {
                // Three times the rocking speed, so a tilt takes about a third of a second.
                counter = Mathf.Clamp(counter + Time.deltaTime * 3f, 0f, 1f);
                transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(rotZ, 170f, counter));
                yield return null;
            }
        }

        IEnumerator YAnimBalanceToLeft()
        {
            float counter = 0f;

            float rotZ = transform.localEulerAngles.z;

            while (counter < 1f)
            {
                counter = Mathf.Clamp(counter + Time.deltaTime * 3f, 0f, 1f);
                transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(rotZ, 190f, counter));
                yield return null;
            }
        }
    }
}
