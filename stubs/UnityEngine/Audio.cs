// Stand-in for the Unity engine (not Unity): audio clips and sources. The speaker's stand-in prints
// "sound: NAME" through Debug.Log on each Play, and the changes of a playing source: its volume, mute
// and Stop.
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip() { }

        /// <summary>A blank placeholder with a name and a length in seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        float startTime;
        bool playing;

        AudioClip current;

        /// <summary>A new clip stops what was playing, as in Unity.</summary>
        public AudioClip clip
        {
            get { return current; }
            set
            {
                if (value != current) playing = false;
                current = value;
            }
        }
        bool muted;
        float level = 1;

        public bool loop { get; set; }
        public bool mute
        {
            get { return muted; }
            set
            {
                if (value != muted) Tell(value ? " (muted)" : " (unmuted)");
                muted = value;
            }
        }
        public float volume
        {
            get { return level; }
            set
            {
                if (value != level) Tell(" (volume " + value.ToString(CultureInfo.InvariantCulture) + ")");
                level = value;
            }
        }
        public float spatialBlend { get; set; }

        /// <summary>True from Play until the clip's length has passed after its delay, or until Stop if it loops.</summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time < startTime + clip.length); }
        }

        public void Play() { PlayDelayed(0); }

        /// <summary>A clip with no length (the game's "not found" placeholder) makes no sound.</summary>
        public void PlayDelayed(float delay)
        {
            playing = true;
            startTime = Time.time + delay;
            if (clip != null && clip.length > 0)
                Debug.Log("sound: " + clip.name + (mute ? " (muted)" : volume == 0 ? " (volume 0)" : ""));
        }

        public void Stop()
        {
            Tell(" stopped");
            playing = false;
        }

        /// <summary>Tells a change of a source that is heard now; a silent one tells nothing.</summary>
        void Tell(string change)
        {
            if (isPlaying && clip.length > 0) Debug.Log("sound: " + clip.name + change);
        }
    }
}
