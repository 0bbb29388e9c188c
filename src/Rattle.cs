/*
 * A rattle that wobbles and sounds when shaken. Picking it up tilts it to 70 degrees and stops any
 * wobble. Each drag step of 0.5 units or more starts the wobble and a random clip, and dropping it
 * on a hand starts them after 0.2 s. Every start pushes the automatic stop 2.5 s later, and
 * releasing stops at once.
 */
using UnityEngine;
using System;
using System.Collections;


namespace Zalmera
{
    public class Rattle : MonoBehaviour
    {
        public AudioClip[] clips;

        PickController pc;
        bool stopAnim;
        AudioController ac;
        Coroutine animRoutine;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnAction += HandleAction;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseUp += HandleMouseUp;


            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, clips[0].name);
        }

        void HandleMouseDown()
        {
            transform.eulerAngles = new Vector3(0, 0, 70);
            StopAnim();
        }

        Vector3 initPosition;

        void HandleMouseDrag()
        {
            // A zero initPosition counts as unset, so the first drag event only records a
            // position.
            if (initPosition == Vector3.zero)
            {
                initPosition = transform.position;
            }


            // Distance is measured from the previous drag event, so this is a per-step threshold.
            // For example, a move from (0,0) to (0.3,0.4) is exactly 0.5 and triggers.
            if ((transform.position - initPosition).magnitude >= 0.5f)
            {
                CancelInvoke("StartAnim");
                StartAnim();
            }
            initPosition = transform.position;
        }

        void HandleAction(Collider2D coll)
        {
            if (coll.tag == "LeftHandPlaceHolder" || coll.tag == "RightHandPlaceHolder")
            {
                CancelInvoke("StartAnim");
                Invoke("StartAnim", 0.2f);
            }
        }

        void HandleMouseUp()
        {
            StopAnim();
        }

        void StopAnim()
        {
            // With stopAnim set, the running YAnim leaves its loop on its next frame and clears
            // animRoutine.
            stopAnim = true;
            StopCoroutine(YAnim());
            // Sin(0) is 0, so this sets the sprite's rotation back to zero.
            pc.MainSprite.transform.localEulerAngles = Vector3.forward * Mathf.Sin(0);
            ac.Stop();
        }

        void StartAnim()
        {
            stopAnim = false;
            // A wobble already running goes on; only one runs at a time.
            if (animRoutine == null)
            {
                animRoutine = StartCoroutine(YAnim());
            }
            if (!ac.IsPlaying)
            {

                ac.SoundClip = clips[UnityEngine.Random.Range(0, clips.Length)];
                ac.Play();
            }

            // Each start replaces the pending stop, so continuous shaking keeps the rattle going.
            CancelInvoke("StopAnim");
            Invoke("StopAnim", 2.5f);
        }


        IEnumerator YAnim()
        {
            float counter = 0;
            while (!stopAnim)
            {
                // The angle swings between -10 and 10 degrees. counter grows by 20 radians per
                // second, about 3.2 swings per second.
                pc.MainSprite.transform.localEulerAngles = Vector3.forward * Mathf.Sin((counter)) * 10;
                counter += Time.deltaTime * 20;
                yield return null;
            }
            animRoutine = null;
        }

    }
}
