/*
 * Makes a clock toggle on click: the first click spins its two needles for three seconds with a
 * winding sound, fires the clock heart event, then shakes the clock through its frames in a loop;
 * a second click clears isAnimating and stops both sounds. Both coroutines test isAnimating on
 * each pass, so clearing it ends them and YAnimFrames restores the rest sprite and angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class Clock : MonoBehaviour
    {
        public SpriteRenderer srClock;
        public SpriteRenderer[] needles;
        public Sprite[] frames;
        bool isAnimating;
        PickController pc;
        float delay;
        AudioController ac;
        AudioController acClockWinding;
        void Start() {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,
               "Crazy Clock Loop"
               , 1
               , true
               , transform
               , true);

            acClockWinding = SoundManager.Instance.Init(SoundManager.SoundType.Effect,
                "Clock Winding"
                , 1
                , true
                , transform
                , true);
        }

        private void HandleMouseDown()
        {
            if (!isAnimating)
            {
                isAnimating = true;
                // delay is the end time of the needle spin, 3 s after the click.
                delay = Time.time + 3;
                StartCoroutine(YAnimNeedles());
            }
            else
            {
                isAnimating = false;
                StopCoroutine(YAnimNeedles());
                StopCoroutine(YAnimFrames());
                ac.Stop();
                acClockWinding.Stop();
            }
        }

        IEnumerator YAnimNeedles() {
            acClockWinding.Play();
            while (delay > Time.time && isAnimating) {
                // Needles turn clockwise at 100 and 300 degrees per second, scaled by frame time.
                needles[0].transform.Rotate(Vector3.forward * Time.deltaTime * -100);
                needles[1].transform.Rotate(Vector3.forward * Time.deltaTime * -300);
                yield return null;
            }
            acClockWinding.Stop();
            EventsManager.Instance.TriggerShowHeart(HeartType.Clock);
            StartCoroutine(YAnimFrames());

        }
        IEnumerator YAnimFrames() {
            ac.Play();
            
            // Each step waits 0.035 s twice, so one cycle through three frames with tilts of 5, 0
            // and -5 degrees takes about 0.21 s.
            float[] rotations = new float[] { 5, 0, -5 };
            
            while (isAnimating) {
                for (int i = 0; i < rotations.Length; i++)
                {
                    yield return new WaitForSeconds(.035f);
                    srClock.sprite = frames[i];
                    yield return new WaitForSeconds(.035f);
                    transform.localEulerAngles = Vector3.forward * rotations[i];
                }
                yield return null;
            }
            ac.Stop();
            srClock.sprite = frames[0];
            transform.localEulerAngles = Vector3.zero;
        }
    }
}
