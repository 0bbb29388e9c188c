/*
 * Plays the tube's "play" animation when the placeholder attaches an object and keeps that object.
 * AnimDone unparents it and stops the slide sound, and needs an attach first because only the
 * handler sets obj. PlayAudio starts the sound only when it is not already playing.
 */
using UnityEngine;

namespace Zalmera{
	public class AquariumTubeSlider : MonoBehaviour {
		public PlaceHolder ph;
		private Transform obj;
		AudioController ac;

		// Use this for initialization
		void Start () {

			ph.OnWasAttached += HandleWasAttached;

			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Hamster Slide Down", 1f, false, transform, true);
		
		}
		
		private void HandleWasAttached(Transform obj){
			this.obj = obj;
			GetComponent<Animator>().Play("play");
		}

		public void AnimDone () {
			obj.SetParent(null);
			ac.Stop();
		}

		public void PlayAudio () {
			if(!ac.IsPlaying){
				ac.Play();
			}
		} 

	}

}
