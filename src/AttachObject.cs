/*
 * On a PickController action, makes the item's rigidbody kinematic. Unless doNotAttach is set, it
 * parents the item to the hit collider, snaps it to a target point and tells the collider's
 * IAttached. OnAttached subscribers are notified in both cases, and characters first let an
 * IUpdateLayer react to the collider.
 */
using UnityEngine;
using System;

namespace Zalmera{
public class AttachObject : MonoBehaviour {

    public bool doNotAttach;

    public System.Action<Collider2D> OnAttached;

    PickController pc;
	Transform pivot;

	// Use this for initialization
	void Start () {

		pc = GetComponent<PickController>();
		pc.OnAction += HandleAction;

	}

	private void HandleAction(Collider2D coll){
		

		if(pc.isCharacter){
			IUpdateLayer up = GetComponent<IUpdateLayer>();

			if(up != null)
				up.OnUpdateLayers(coll);
		}

		pc.RigidbodyObj.isKinematic = true;

		pivot = null;
		// Only direct children are scanned, so if several are tagged Pivot, the last one found
		// wins.
		foreach (Transform t in coll.transform)
		{
			if(t.tag == "Pivot"){
				pivot = t;
			}
		}

		if (!doNotAttach) {
			transform.SetParent (coll.transform);

			// Snap target order is the Pivot child, then the first child, then the collider's own
			// position.
			if (pivot != null) {
				transform.position = pivot.position; 
			} else if (coll.transform.childCount > 0) {
				transform.position = coll.transform.GetChild (0).position; 
			} else {
				transform.position = coll.transform.position;
			}

			if (coll.GetComponent<IAttached> () != null) {
				coll.GetComponent<IAttached> ().Attached (this.transform);
		}
	}

		if (OnAttached != null)
			OnAttached (coll);

		
	}

}

}
