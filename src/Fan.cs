/*
 * Toggles a fan on each mouse release. The first release starts a coroutine that runs for the
 * object's lifetime, easing speed toward 20 when on and toward 0 when off, so the blades speed up
 * and coast down. Turning on plays a start clip and, 3.83 s later, a looping clip with particles;
 * turning off cancels that and plays a stop clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class Fan : MonoBehaviour
    {
        public AudioClip[] clips;
        public bool IsOpen;
        PickController pc;
        float speed;
        bool oneTime;
        AudioController ac;
        public ParticleSystem ps;
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,
               clips[0].name,
               1
               , false
               , transform
               , true);
        }
        private void HandleMouseUp()
        {
            IsOpen = !IsOpen;
            if (!oneTime)
            {
                oneTime = true;
                StartCoroutine(YAnim());
            }
            if (IsOpen)
            {
                ac.SoundClip = clips[0];
                ac.Loop = false;
                ac.Play();
                
                ac.MakeIt3D = true;
                // Cancelling first keeps repeated clicks from stacking several loop starts.
                CancelInvoke("PlayLoopSound");
                Invoke("PlayLoopSound", 3.83f);
                
                
            }
            else
            {
                CancelInvoke("PlayLoopSound");
                ac.SoundClip = clips[2];
                ac.Loop = false;
                ac.Play();
                ps.Stop();
                ac.MakeIt3D = true;
            }
        }
        private void PlayLoopSound()
        {
            ac.SoundClip = clips[1];
            ac.Loop = true;
            ac.Play();
            ac.MakeIt3D = true;
            ps.Play();
            
        }
        IEnumerator YAnim()
        {
            while (true) {
                if (IsOpen)
                {
                    // Speed changes by 5 per second, so going from 0 to 20 takes 4 s.
                    speed = Mathf.Clamp(speed + Time.deltaTime * 5, 0, 20);
                }
                else
                {
                    speed = Mathf.Clamp(speed - Time.deltaTime * 5, 0, 20);
                }
                // A lerp factor of 1 gives the target, so the sprite turns by speed degrees per
                // frame.
                pc.MainSprite.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(pc.MainSprite.transform.localEulerAngles.z, pc.MainSprite.transform.localEulerAngles.z - 1 * speed, 1));
                yield return null;
            }
        }
    }
}
