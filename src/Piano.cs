/*
 * The keyboard loop starts muted. An attach to the placeholder sets volume 1 and HasAnArtist, and
 * a detach undoes both. No heart event is raised, unlike the drum set.
 */
using UnityEngine;

namespace Zalmera
{
    public class Piano : MusicalInstrument
    {
        public PlaceHolder ph;

        AudioController ac;
        void Start()
        {
            ph.OnWasAttached += HandleWasAttached;
            ph.OnWasDetached += HandleWasDetached;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Band - Keyboard", 0, true, this.transform, true);
            ac.Play();
        }

        void HandleWasAttached(Transform obj)
        {
            HasAnArtist = true;
            ac.Volume = 1;
        }

        void HandleWasDetached(Transform obj)
        {
            HasAnArtist = false;
            ac.Volume = 0;
        }


    }
}
