using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Wraps one AudioSource for SoundManager's pools. Reuse marks a controller that the pool may
    /// hand out again once it has stopped playing.
    /// </summary>
    public class AudioController : MonoBehaviour
    {
        AudioSource source;
        float delay;

        public bool Reuse { get; set; }

        public bool IsPlaying
        {
            get { return source.isPlaying; }
        }

        public AudioClip SoundClip
        {
            get { return source.clip; }
            set { source.clip = value; }
        }

        public bool Loop
        {
            set { source.loop = value; }
        }

        public bool Mute
        {
            set { source.mute = value; }
        }

        public float Volume
        {
            set { source.volume = value; }
        }

        public float Delay
        {
            set { delay = value; }
        }

        /// <summary>
        /// A 3D sound fades with distance from its object; a 2D one is heard the same everywhere.
        /// </summary>
        public bool MakeIt3D
        {
            set { source.spatialBlend = value ? 1f : 0f; }
        }

        void Awake()
        {
            source = gameObject.AddComponent<AudioSource>();
        }

        public void Play()
        {
            source.PlayDelayed(delay);
        }

        public void Stop()
        {
            source.Stop();
        }
    }
}
