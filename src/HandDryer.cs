/*
 * Toggles a hand dryer on each mouse release. Turning on starts particles and a start clip, then
 * switches to the looping clip after 2.62 s; turning off cancels the pending switch, plays the
 * stop clip and stops the particles.
 */
using UnityEngine;

namespace Zalmera
{
    public class HandDryer : MonoBehaviour
    {
        public AudioClip[] clips;
        public ParticleSystem ps;
        PickController pc;
        bool isOn;
        AudioController ac;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,
                "Hand Dryer Loop"
                , 1
                , false
                , transform
                , true);
        }

        private void HandleMouseUp()
        {
            isOn = !isOn;
            if (isOn)
            {
                ac.SoundClip = clips[0];
                ac.Loop = false;
                ac.Play();
                ps.Play();
                // Clears any earlier pending switch so quick toggles start the loop only once.
                CancelInvoke("PlayLoopSound");
                Invoke("PlayLoopSound", 2.62f);
            }
            else
            {
                CancelInvoke("PlayLoopSound");
                ac.SoundClip = clips[2];
                ac.Loop = false;
                ac.Play();
                ps.Stop();
            }
        }

        private void PlayLoopSound()
        {
            ac.SoundClip = clips[1];
            ac.Loop = true;
            ac.Play();
        }
    }
}
