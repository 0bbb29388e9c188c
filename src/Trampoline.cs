/*
 * Hooks handlers to the placeholder's attach and detach events in Start. The hamster's trampoline
 * bounce is driven by Hamster.
 */
using UnityEngine;

namespace Zalmera{
	public class Trampoline : MonoBehaviour {

		public PlaceHolder ph;

		// Use this for initialization
		void Start () {

			ph.OnWasAttached += HandleWasAttached;
			ph.OnWasDetached += HandleWasDetached;

		}

		private void HandleWasAttached(Transform obj){
		}

		private void HandleWasDetached(Transform obj){
			
		}


	}

}
