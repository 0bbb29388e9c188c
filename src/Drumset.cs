/*
 * The drum loop starts here at volume 0. It is turned up only while the placeholder holds
 * something, and HasAnArtist is set to match. Attaching also raises the drum-kit heart event.
 */
using UnityEngine;

namespace Zalmera
{
    public class Drumset : MusicalInstrument
    {
        public PlaceHolder ph;

        AudioController ac;
        void Start()
        {
            ph.OnWasAttached += HandleWasAttached;
            ph.OnWasDetached += HandleWasDetached;

            // Playback starts once here, so attach and detach only change ac.Volume and never
            // start or stop the clip.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Band - Drums", 0, true, this.transform, true);
            ac.Play();
        }

        void HandleWasAttached(Transform obj)
        {
            EventsManager.Instance.TriggerShowHeart(HeartType.DrumKit);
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
