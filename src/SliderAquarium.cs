/*
 * Plays the slide animation and sound when the placeholder attaches an object. AnimDone unparents
 * that object and needs an attach first.
 */
using UnityEngine;


namespace Zalmera{
	public class SliderAquarium : MonoBehaviour {
		public PlaceHolder ph;
		private Transform obj;

		// Use this for initialization
		void Start () {

			ph.OnWasAttached += HandleWasAttached;
		
		}
		
		private void HandleWasAttached(Transform obj){
			this.obj = obj;
			GetComponent<Animator>().Play("play");
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Hamster Slide Down");
		}

		public void AnimDone () {
			obj.SetParent(null);
		}
	}

}
