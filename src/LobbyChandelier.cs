/*
 * Toggles a chandelier's shadow on each mouse release, playing a random clip from one half of
 * clips when turning off and from the other half when turning on.
 */
namespace Zalmera
{
    using UnityEngine;
    using System;

    public class LobbyChandelier : MonoBehaviour
    {
        public AudioClip[] clips;
        public Shadow shadow;

        private PickController pc;
        private bool isOn;
    
        private void Start()
        {
            isOn = false;
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            if (isOn) {
                // Random.Range with ints excludes the upper bound, so off uses clips 0 or 1 and on
                // uses clips 2 or 3; a non-empty clips array needs four entries.
                if(clips.Length > 0)
                    SoundManager.Instance.Play (SoundManager.SoundType.Effect, clips[UnityEngine.Random.Range (0, 2)].name, 1, false, false, true, 0);
                shadow.LightOff ();
            } else {
                if (clips.Length > 0)
                    SoundManager.Instance.Play (SoundManager.SoundType.Effect, clips[UnityEngine.Random.Range (2, 4)].name, 1, false, false, true, 0);
                shadow.LightOn ();
            }
            isOn = !isOn;
        }
    }
}
