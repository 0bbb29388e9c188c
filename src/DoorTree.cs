/*
 * Each mouse press plays the opposite door animation, flips IsDoorOpen, then raises OnClick, so
 * listeners read the new state.
 */
using UnityEngine;

namespace Zalmera{
	public class DoorTree : MonoBehaviour {

		public System.Action OnClick;

		public bool IsDoorOpen;

		void OnMouseDown () {

			if(IsDoorOpen){
				GetComponent<Animator>().Play("close");
			}
			else{
				GetComponent<Animator>().Play("open");
			}

			IsDoorOpen = !IsDoorOpen;

			if(OnClick != null)
				OnClick();
		}



	}
	
}
