using UnityEngine;
using System.Collections;

namespace Zalmera
{
    /// <summary>
    /// Toggles a curtain on each mouse release. It flips isOn, tells the optional Shadow to change
    /// the light, swaps the clip on one AudioController and plays it, then steps through the sprite
    /// frames. clips needs at least two entries: index 0 plays when turning off and index 1 when
    /// turning on.
    /// </summary>
    public class Curtain : MonoBehaviour
    {
        public AudioClip[] clips;

        public Sprite[] sprites;

        public SpriteRenderer sr;

        public Shadow shadow;

        public float lightValue;

        PickController pc;

        bool isOn;

        AudioController ac;

        Coroutine animRoutine;

        void Start()
        {
            isOn = false;
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, clips[0].name, 1f, false, null, false);
        }

        void HandleMouseUp()
        {
            isOn = !isOn;

            if (shadow != null)
            {
                shadow.Light(isOn, lightValue);
            }

            if (isOn)
            {
                ac.SoundClip = clips[1];
            }
            else
            {
                ac.SoundClip = clips[0];
            }

            ac.Play();

            // A toggle during a running animation stops that animation first, so two coroutines
            // never write sr at once.
            if (animRoutine != null)
            {
                StopCoroutine(animRoutine);
            }

            animRoutine = StartCoroutine(YAnim(isOn));
        }

        /// <summary>
        /// Frames change every 0.1 s, forward when state is true and backward when false; five
        /// sprites take about half a second.
        /// </summary>
        IEnumerator YAnim(bool state)
        {
            if (state)
            {
                for (int i = 0; i < sprites.Length; i++)
                {
                    sr.sprite = sprites[i];
                    yield return new WaitForSeconds(0.1f);
                }
            }
            else
            {
                for (int i = sprites.Length - 1; i >= 0; i--)
                {
                    sr.sprite = sprites[i];
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
    }
}
