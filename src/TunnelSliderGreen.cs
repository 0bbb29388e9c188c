/*
 * A simpler slide. Attaching to its PlaceHolder stores the object and starts the play animation
 * and loop sound; detaching returns to default and stops the sound. Complete unparents the stored
 * object. Unlike TunnelSlider it neither locks picking nor shows a heart.
 */
using UnityEngine;

namespace Zalmera
{
    public class TunnelSliderGreen : MonoBehaviour
    {
        Transform obj;

        AudioController ac;

        void Start()
        {
            GetComponent<PlaceHolder>().OnWasAttached += HandleWasAttached;
            GetComponent<PlaceHolder>().OnWasDetached += HandleWasDetached;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Garden - 4. Slide Down", 1f, true, transform);
        }

        void HandleWasAttached(Transform obj)
        {
            this.obj = obj;
            GetComponent<Animator>().Play("play");
            ac.Play();
        }

        void HandleWasDetached(Transform obj)
        {
            GetComponent<Animator>().Play("default");
            ac.Stop();
        }

        /// <summary>
        /// Needs an earlier attach to have set obj; Complete does not clear it.
        /// </summary>
        public void Complete()
        {
            obj.SetParent(null);
            ac.Stop();
        }
    }
}
