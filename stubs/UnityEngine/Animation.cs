// Stand-in for the Unity engine (not Unity): the animator's current state and its animation events,
// and particle systems kept as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        List<KeyValuePair<string, KeyValuePair<float, string>>> events = new List<KeyValuePair<string, KeyValuePair<float, string>>>();
        [System.NonSerialized] HashSet<int> fired = new HashSet<int>();
        float stateTime;

        /// <summary>The state last played; empty before any.</summary>
        public string state { get; private set; } = "";

        /// <summary>An event of the state's clip (an asset in Unity): the method is sent once the state has run that long.</summary>
        public void AddEvent(string stateName, float time, string methodName)
        {
            events.Add(new KeyValuePair<string, KeyValuePair<float, string>>(stateName, new KeyValuePair<float, string>(time, methodName)));
        }

        public void Play(string stateName)
        {
            state = stateName;
            stateTime = Time.time;
            fired.Clear();
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

        internal void Tick()
        {
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Key != state || fired.Contains(i) || Time.time - stateTime < events[i].Value.Key - 1e-4f) continue;
                fired.Add(i);
                gameObject.SendMessage(events[i].Value.Value);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Clear(bool withChildren) { }
    }

    public class ParticleAnimator : Component
    {
    }

    public class EllipsoidParticleEmitter : Component
    {
        public bool emit { get; set; }

        public void Emit() { }
    }
}
