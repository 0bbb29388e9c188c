/*
 * Drives a draggable hamster through PickController events. Dragging over tagged placeholders
 * switches animations or empties a cereal bowl. Releasing on a wheel or trampoline starts running
 * or bouncing with a looping sound, and hitting ground starts a walk between the ends of an edge
 * collider. Picking it up cancels walking, bouncing and sound, and HandleMouseDrag reverts to idle
 * once the hamster leaves the last hovered collider.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera{


	public class Hamster : MonoBehaviour {

		public AudioClip[] clips;
		public Animator anim;
	
		PickController pc;
		Collider2D targetCollider;
		float lastTimeActionDrag;

		bool bounce, walk;
		float delay;
		Coroutine walkRoutine;

		AudioController ac;
		// Use this for initialization
		void Start () {
		
			pc = GetComponent<PickController>();

			pc.OnMouseDown += HandleMouseDown;
			pc.OnActionDrag += HandleActionDrag;
			pc.OnMouseDrag += HandleMouseDrag;
			pc.OnAction += HandleActionMouseUp;
			pc.OnHitGround += HandleHitGround;

			// clips needs at least one entry here, and a second one for the trampoline sound.
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, clips[0].name, 1f, false, transform, true);

		}

		private void HandleMouseDown(){
			// Clearing walk and bounce ends the YWalk and YBounce loops on their next frame.
			walk = false;
			IdleState ();
			transform.localEulerAngles = Vector3.zero;
			StopCoroutine ("YWalk");
			bounce = false;
			StopCoroutine ("YBounce");
			ac.Loop = false;
			ac.Stop();
		}



		private void HandleActionDrag(Collider2D coll){

			targetCollider = coll;

			if(coll.tag == "HamsterPlaceHolder"
				|| coll.tag == "TreePlaceHolder"
				|| coll.tag == "DuckPlaceHolder"
				|| coll.tag == "SeesawPlaceHolder"){
				WatchState();
			}else if(coll.tag == "BedPlaceHolder"){
				SleepState();
			}else if(coll.tag == "CerealsPlaceHolder"){
				// A delay of 0 means no timer is running. The first hover sets a one-second timer,
				// and the first drag event after it expires empties the bowl and resets the timer.
				if(delay == 0){
					delay = Time.time + 1f;
				}

				if(delay < Time.time){
					coll.transform.parent.GetComponent<BowlHamster>().EmptyBowl();
					delay = 0;
				}

			}else if(coll.tag == "SliderPlaceHolder"){
				IdleState();
			}

			lastTimeActionDrag = Time.time;
		}

		private void HandleMouseDrag(){
			// Drag frames within 0.01 s of an action drag are ignored, so leaving is judged only
			// once no placeholder is reporting.
			if(lastTimeActionDrag + 0.01f > Time.time){
				return;
			}

			if(targetCollider != null){
				if(!targetCollider.bounds.Contains(transform.position)){
					IdleState();
					delay = 0;
				}
			}
		}


		private void HandleActionMouseUp(Collider2D coll){

			if(coll.tag == "WheelPlaceHolder"){
				// Running starts only if the wheel placeholder reports it is empty.
				if(coll.GetComponent<PlaceHolder>().IsEmpty){
					RunningState();
					ac.SoundClip = clips[0];
					ac.Loop = true;
					ac.Play();
				}
			}else if(coll.tag == "TrampolinePlaceHolder"){
				bounce = true;
				StartCoroutine(YBounce(transform));
				ac.SoundClip = clips[1];
				ac.Loop = true;
				ac.Play();
			}

			// Any release clears the bowl timer.
			delay = 0;

		}


		private void HandleHitGround(Collision2D coll){

			walk = true;

			// The integer Random.Range excludes its upper bound, so sound 1, 2 or 3 is picked.
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Hamster Drop " + Random.Range (1, 4));

			if(walkRoutine != null){
				StopCoroutine(walkRoutine);
			}
			// The ground hit must be an EdgeCollider2D, because it is cast directly.
			walkRoutine = StartCoroutine(YWalk((EdgeCollider2D)coll.collider));

			pc.RigidbodyObj.isKinematic = true;

			WalkState ();
			

		}

		private void IdleState () {
			anim.Play("idle");
		}

		private void WatchState () {
			anim.Play("watch");
		}

		private void RunningState () {
			anim.Play("run");
		}

		private void SleepState () {
			anim.Play("sleep");
		}

		private void WalkState () {
			anim.Play("walk");
		}


		private IEnumerator YBounce(Transform obj){

			Vector3 from = obj.position;

			// With launch speed 10 and gravity 30, each hop peaks about 1.67 units up and lasts
			// about 0.67 s.
			Vector3 velocity = Vector3.up * 10f;
			Vector3 gravity = Vector3.down * 30f;

			Vector3 newPos = from;

			while(bounce){

				newPos += velocity * Time.deltaTime;

				obj.position = newPos;

				velocity += gravity * Time.deltaTime;

				newPos = obj.position;	

				// Reaching the start height or below it relaunches the hop at full speed.
				if(newPos.y <= from.y)
					velocity = Vector3.up * 10f;
				yield return null;
			}

		}

		private IEnumerator YWalk(EdgeCollider2D coll){
			float dir = transform.localScale.x;

			// The bounds are the first two edge points offset only by the collider transform's x.
			// points[0] must lie left of points[1].
			float limitLeft = coll.transform.position.x+coll.points[0].x;
			float limitRight = coll.transform.position.x+coll.points[1].x;

			float currentX = transform.position.x;

			float speed = Time.deltaTime;

			print(limitLeft +" < " +coll.transform.position.x +" > "+limitRight);

			while(walk){
				
				// Moves one unit per second in the sign of localScale.x. Hitting a clamped bound
				// flips the scale to turn around.
				speed = Time.deltaTime * transform.localScale.x;
				transform.Translate(Vector3.right * speed);

				transform.position = new Vector3(Mathf.Clamp(transform.position.x, limitLeft, limitRight), transform.position.y, transform.position.z);

				if(transform.position.x == limitRight){
					transform.localScale = new Vector3(-1f, 1f, 1f);
				}

				if(transform.position.x == limitLeft){
					transform.localScale = new Vector3(1f, 1f, 1f);
				}
				
				yield return null;
			}

		}


	}

}
