/*
 * Picking the item up resets its scale to one and recomputes the controller's bounds. Dropping it
 * on a NoPlaceHolder collider returns it to the position captured in Start and makes it kinematic.
 */
using UnityEngine;

namespace Zalmera{
	public class MovableItem : MonoBehaviour {
	
		Vector3 initPos;

		// Use this for initialization
		void Start () {

			GetComponent<PickController>().OnMouseDown += HandleMouseDown;
			GetComponent<PickController>().OnAction += HandleActionMouseUp;
			initPos = transform.position;
		}

		private void HandleMouseDown(){
			
			transform.localScale = Vector3.one;
			GetComponent<PickController>().RecalculateBounds();
		}

		private void HandleActionMouseUp(Collider2D coll){


			if(coll.tag == "NoPlaceHolder"){
				transform.position = initPos;
				GetComponent<Rigidbody2D>().isKinematic = true;
			}

		}


	}

}
