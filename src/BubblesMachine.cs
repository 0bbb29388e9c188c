/*
 * Runs a bubble machine that toggles on mouse release, tinting and emitting a legacy particle
 * effect and looping a sound only while a BubblesColor object sits under placeHolder. The
 * PlaceHolder's attach event toggles once right away and again 0.2 s later, and its detach event
 * forces everything off.
 */
using UnityEngine;

namespace Zalmera
{
    public class BubblesMachine : MonoBehaviour
    {
        #region Fields And Properties
        public AudioClip clip;
        public Transform placeHolder;
        public SpriteRenderer sr;
        public ParticleAnimator particles;
        public PlaceHolder ph;
        public Sprite[] sprites;

        private AudioController ac;
        private PickController pc;
        private bool isOn;
        private Color color;

        /// <summary>
        /// Getter with a side effect: it resets color to white, then leaves it at the colour of the
        /// last BubblesColor found among placeHolder's descendants, and returns false with color
        /// left white when there is none.
        /// </summary>
        private bool HasColor { get {
                color = Color.white;
                bool hasColor = false;
                BubblesColor[] bubCols = placeHolder.GetComponentsInChildren<BubblesColor>();
                foreach(BubblesColor bubCol in bubCols)
                {
                    color = bubCol.color;
                    hasColor = true;
                }
                return hasColor;
            }
        }
        #endregion

        #region Start + Callbacks
        private void Start()
        {
            isOn = false;
            sr.sprite = sprites[0];
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            ph.OnWasAttached += HandleWasAttached;
            ph.OnWasDetached += HandleWasDetached;

            // One looping effect controller is created here and reused by every Play and Stop
            // below.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, clip.name, 1f, true, transform, true);
        }

        private void HandleMouseUp()
        {
            if(!isOn && HasColor)
            {
                sr.sprite = sprites[1];
                particles.GetComponent<Renderer>().material.color = color;
                particles.GetComponent<EllipsoidParticleEmitter>().emit = true;
                particles.GetComponent<EllipsoidParticleEmitter>().Emit();
                particles.GetComponent<Renderer>().sortingLayerName = "S_PICK";
                particles.GetComponent<Renderer>().sortingOrder = 1;
                ac.Play();
            }
            else
            {
                sr.sprite = sprites[0];
                particles.GetComponent<EllipsoidParticleEmitter>().emit = false;
                ac.Stop();
            }
            // The flag flips on every release, including when the else branch ran only because no
            // colour was present, so without a colour successive releases alternate the flag while
            // the machine stays off.
            isOn = !isOn;
        }

        private void HandleWasAttached(Transform obj)
        {
            HandleMouseUp();
            Invoke("HandleMouseUp", 0.2f);
        }

        private void HandleWasDetached(Transform obj)
        {
            sr.sprite = sprites[0];
            particles.GetComponent<EllipsoidParticleEmitter>().emit = false;
            ac.Stop();
            isOn = false;
        }
        #endregion
    }
}
