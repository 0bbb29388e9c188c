/*
 * While the ladder is dragged over the aquarium placeholder, it tilts to angle and enables its
 * sprite's edge collider. Once it is outside that collider, it straightens and disables the edge
 * collider again. Releasing over the aquarium raises the sprite's sorting order to 350.
 */
using UnityEngine;

namespace Zalmera{
	public class Leadder : MonoBehaviour {

		public int angle;

		PickController pc;
		Collider2D targetCollider;
		float lastTimeActionDrag;
		// Use this for initialization
		void Start () {

			pc = GetComponent<PickController>();

			pc.OnActionDrag += HandleActionDrag;
			pc.OnMouseDrag += HandleMouseDrag;
			pc.OnAction += HandleActionMouseUp;
		}

		private void HandleActionDrag(Collider2D coll){

			targetCollider = coll;

			if(coll.tag == "AquariumPlaceHolder"){
				transform.localEulerAngles = new Vector3(0, 0, angle);
				pc.MainSprite.GetComponent<EdgeCollider2D>().enabled = true;
			}

			lastTimeActionDrag = Time.time;
		}

		private void HandleMouseDrag(){

			// Frames within 0.01 s of an action drag are skipped, so the reset happens only after
			// hovering has stopped.
			if(lastTimeActionDrag + 0.01f > Time.time){
				return;
			}

			if(targetCollider != null){
				if(!targetCollider.bounds.Contains(transform.position)){
					transform.localEulerAngles = new Vector3(0, 0, 0);
					pc.MainSprite.GetComponent<EdgeCollider2D>().enabled = false;
				}
			}
		}


		private void HandleActionMouseUp(Collider2D coll){

			if(coll.tag == "AquariumPlaceHolder"){
				// Deferred with Invoke, so the order is applied on a later frame rather than
				// during this release event.
				Invoke("SetSortingOrder", 0.001f);
			}

		}

		void SetSortingOrder(){
			pc.MainSprite.sortingOrder = 350;
		}

	}

}
