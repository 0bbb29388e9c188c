/*
 * Reacts to door clicks, which DoorTree raises after flipping IsDoorOpen. It plays the open or
 * close sound for the new state and shows the placeholder only while the door is open.
 */
using UnityEngine;

namespace Zalmera{
	public class Tree : MonoBehaviour {

		public PlaceHolder ph;
		public DoorTree door;

		// Use this for initialization
		void Start () {
			door.OnClick += HandleClickDoor;
		}
		
		private void HandleClickDoor(){

			if(door.IsDoorOpen){
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Tree Door Open");
			}
			else{
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Tree Door Close");
			}

			ph.gameObject.SetActive(door.IsDoorOpen);
		}


	}

}
