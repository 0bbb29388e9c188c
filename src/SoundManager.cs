/*
 * Plays named clips through three pools of AudioController objects, one each for music, voices and
 * effects, looking clips up by name in the inspector-assigned arrays. Each request takes an idle
 * reusable controller from its pool or creates a new GameObject for it, parents it and configures
 * it. Init only configures, while Play also starts the sound unless fading. Mute is pushed to
 * every pooled controller and copied onto each newly configured one. Instance is set in Awake, so
 * callers must run after that.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
	public class SoundManager : MonoBehaviour {

        public enum SoundType
        {
            Music,
            Effect,
            Voice
        };

		/// <summary>
		/// Assigned in Awake; a second SoundManager in a scene overwrites it with whichever woke
		/// last.
		/// </summary>
		public static SoundManager Instance;
		public AudioClip[] audioVoices;
		public AudioClip[] audioEffs;
		public AudioClip[] audioBgs;

		private List<AudioController> backgrounds = new List<AudioController>();
		private List<AudioController> voices = new List<AudioController>();
		private List<AudioController> effects = new List<AudioController>();
		/// <summary>
		/// Shared by Init and Play; each call overwrites it with the controller it configures and
		/// returns.
		/// </summary>
		private AudioController target;
		private bool _isMute;
		/// <summary>
		/// StopAll and PlayAll only toggle Mute on controllers already in the pools; later
		/// controllers pick up the flag from Init or Play.
		/// </summary>
		public bool Mute
		{
			set { 
				_isMute = value; 
				
				if(value)
				{
					StopAll();
				}
				else {
					PlayAll();
				}

			}
			get{ return _isMute;}
		}

		void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Returns the first controller that is not playing and has Reuse set, clearing its Loop;
		/// if none qualifies, a new GameObject with an AudioController is added to the list, which
		/// has no upper size.
		/// </summary>
		AudioController GetSoundObj(List<AudioController> list)
		{
            foreach (AudioController controller in list) {
                if(!controller.IsPlaying && controller.Reuse){
					controller.Loop = false;
					return controller;
				}
			}
			
			GameObject obj = new GameObject();
			list.Add(obj.AddComponent<AudioController>());
			return obj.GetComponent<AudioController>();
		}

		public AudioController Init(SoundType clipType, string clipName, float volume = 1,
		                      bool loop = false, Transform parentObj = null, bool makeIt3D = false)
		{
			// Only an empty string or a single space is rejected; other whitespace and unknown
			// names go on to configure a controller.
			if(clipName == string.Empty || clipName == " ")
			{
				print("No sound name!");
				return null;
			}

			if(parentObj == null)
			{
				parentObj = transform;
			}

			// If no clip name matches, this fallback clip is assigned; if several match, the last
			// one wins because the loop does not break.
			AudioClip clip = new AudioClip();
			switch(clipType)
			{
			case SoundType.Voice: 
				foreach (var item in audioVoices) // search the voice
				{
					if (item.name == clipName)
					{
						clip = item;
					}
				}				
				target = GetSoundObj(voices);
				target.name = "v_" + clipName;
				break;
				
			case SoundType.Music: 
				foreach (var item in audioBgs) // search the music
				{
					if (item.name == clipName)
					{
						clip = item;
					}
				}
				target = GetSoundObj(backgrounds);
				target.name = "bg_" + clipName;
				break;

			case SoundType.Effect: 
				foreach (var item in audioEffs) // search the effect
				{
					if (item.name == clipName)
					{
						clip = item;
					}
				}			
				target = GetSoundObj(effects);
				target.name = "eff_" + clipName;
				break;

			}

			// Parenting at the local origin makes the sound follow parentObj, which defaults to
			// this manager's transform.
			target.transform.SetParent(parentObj);

			target.transform.localPosition = Vector3.zero;

			target.Mute = _isMute;
			target.Volume= volume;
			target.SoundClip = clip;
			target.Loop = loop;
			// With Reuse false, GetSoundObj never hands this controller out again unless other
			// code sets Reuse back to true.
			target.Reuse = false;
			target.MakeIt3D = makeIt3D;
            return target;
		}

        public AudioController Play(SoundType clipType, string clipName, float volume = 1, bool fade = false,
		                      bool loop = false, bool reuse = true, float delay = 0, Transform parentObj = null, bool makeIt3D = false)
		{
			if(clipName == string.Empty || clipName == " ")
			{
				print("No sound name!");
				return null;
			}

			if(parentObj == null)
			{
				parentObj = transform;
			}

			AudioClip clip = new AudioClip();
			switch(clipType)
			{
			case SoundType.Voice: 
				foreach (var item in audioVoices) // search the voice
				{
					if (item.name == clipName)
					{
						clip = item;
					}
				}				
				target = GetSoundObj(voices);
				target.name = "v_" + clipName;
				break;
				
			case SoundType.Music: 
				foreach (var item in audioBgs) // search the music
				{
					if (item.name == clipName)
					{
						clip = item;
					}
				}
				target = GetSoundObj(backgrounds);
				target.name = "bg_" + clipName;
				break;
			
			case SoundType.Effect: 
				foreach (var item in audioEffs) // search the effect
				{
					if (item.name == clipName)
					{
						clip = item;
					}
				}			
				target = GetSoundObj(effects);
				target.name = "eff_" + clipName;
				break;

			default: 
				print("No sound with that name");
				break;
			}

			target.transform.SetParent(parentObj);

			target.transform.localPosition = Vector3.zero;
			target.SoundClip = clip;
			target.Loop = loop;
			target.Reuse = reuse;
			target.Mute = _isMute;
			target.Delay = delay;
			target.MakeIt3D = makeIt3D;

			// With fade set, volume starts at 0 and this method neither calls Play nor uses the
			// volume argument.
			if(!fade)
			{
				target.Volume = volume;
				target.Play ();
			}else{
				target.Volume = 0.0f;
			}

            return target;
		}

		/// <summary>
		/// Swaps the clip on an existing controller without restarting it; an unmatched name leaves
		/// the current clip in place.
		/// </summary>
		public void Replace(AudioController ac, SoundType clipType, string clipName)		
		{
			if(clipName == string.Empty || clipName == " ")
			{
				print("No sound name!");
				return;
			}
			
			switch(clipType)
			{
			case SoundType.Voice: 
				foreach (var item in audioVoices) // search the voice
				{
					if (item.name == clipName)
					{
						ac.SoundClip = item;
					}
				}				

				break;
				
			case SoundType.Music: 
				foreach (var item in audioBgs) // search the music
				{
					if (item.name == clipName)
					{
						ac.SoundClip = item;
					}
				}

				break;
				
			case SoundType.Effect: 
				foreach (var item in audioEffs) // search the effect
				{
					if (item.name == clipName)
					{
						ac.SoundClip = item;
					}
				}			

				break;
				
			default: 
				print("No sound with that name");
				break;
			}
		}

		/// <summary>
		/// Despite its name, this calls no Stop; it sets Mute true on every controller in all three
		/// pools.
		/// </summary>
		public void StopAll()
		{
			foreach (var item in backgrounds) 
			{
				item.Mute = true;
			}

			foreach (var item in voices) 
			{
				item.Mute = true;
			}

			foreach (var item in effects) 
			{
				item.Mute = true;
			}
		}

		/// <summary>
		/// Clears Mute on every pooled controller; it does not start playback.
		/// </summary>
		public void PlayAll()
		{
			foreach (var item in backgrounds) 
			{
				item.Mute = false;
			}
			
			foreach (var item in voices) 
			{
				item.Mute = false;
			}

			foreach (var item in effects) 
			{
				item.Mute = false;
			}
		}

	}

}
