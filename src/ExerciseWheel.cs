/*
 * Spins the wheel sprite while the placeholder holds an object, and after a detach lets it coast
 * to a stop.
 */
using UnityEngine;
using System.Collections;


namespace Zalmera{

	public class ExerciseWheel : MonoBehaviour {

		public PlaceHolder ph;
		public SpriteRenderer sr;

		bool play;
		Coroutine spin;

		// Use this for initialization
		void Start () {
			ph.OnWasAttached += HandleWasAttached;
			ph.OnWasDetached += HandleWasDetached;
		}
		
		private void HandleWasAttached(Transform obj){
			play = true;
			// Stopping the previous coroutine keeps two spin loops from stacking when an object is
			// reattached.
			if(spin != null)
				StopCoroutine (spin);
			spin = StartCoroutine(YAnim());
		}

		private void HandleWasDetached(Transform obj){
			play = false;
		}

		private IEnumerator YAnim() {
			float speed = 300f;
			while(play){
				sr.transform.Rotate(Vector3.forward * Time.deltaTime * -1f * speed);
				yield return null;
			}

			// Slows by 50 deg/s² from 300 deg/s, so it stops after about 6 s. A reattach sets play
			// and ends this loop early.
			while(speed > 0 && !play){
				speed -= Time.deltaTime * 50f;
				sr.transform.Rotate(Vector3.forward * Time.deltaTime * -1f * speed);
				yield return null;
			}
		}


	}

}
