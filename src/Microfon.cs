/*
 * The microphone's looped track starts muted. Dropping it on an empty hand placeholder marks an
 * artist and turns it up. Picking it up mutes it, any drag clears HasAnArtist, and detaching mutes
 * it. MicrofonSupport also sets the volume through VolumeSound.
 */
using UnityEngine;

namespace Zalmera
{
    public class Microfon : MusicalInstrument
    {
        PickController pc;
        AudioController ac;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnAction += HandleAction;

            pc.OnMouseDown += HandleMouseDown;

            pc.OnWasDetached += HandleWasDetached;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Band - Microphone", 0, true, transform, true);
            ac.Play();
        }

        void HandleMouseDown()
        {
            ac.Volume = 0;
        }

        void HandleMouseDrag()
        {
            HasAnArtist = false;
        }

        void HandleAction(Collider2D coll)
        {
            if (coll.tag == "RightHandPlaceHolder" || coll.tag == "LeftHandPlaceHolder")
            {
                // The hand collider must carry a PlaceHolder; an occupied hand leaves the
                // microphone silent.
                if (coll.GetComponent<PlaceHolder>().IsEmpty)
                {
                    //artist
                    HasAnArtist = true;
                    VolumeSound(1);
                }
            }
        }

        void HandleWasDetached(PlaceHolder ph)
        {
            VolumeSound(0);
        }

        public void VolumeSound(float volume)
        {
            ac.Volume = volume;

        }
    }
}
