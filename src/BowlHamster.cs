/*
 * Hides the cereals when the bowl is emptied and fades them back in 30 seconds later. The enabled
 * check stops repeated calls from starting a second refill.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera{

	public class BowlHamster : MonoBehaviour {

		public SpriteRenderer cereals;

		public void EmptyBowl () {
			if(cereals.enabled){
				cereals.enabled = false;
				cereals.color = new Color(1, 1, 1, 0f);
				StartCoroutine(YAnim());
			}
		}

		private IEnumerator YAnim () {
			yield return new WaitForSeconds(30f);
			cereals.enabled = true;
			// Alpha rises by 10 per second, so the fade from 0 takes about 0.1 s.
			while(cereals.color.a < 1){				
				cereals.color = new Color(1, 1, 1, cereals.color.a + Time.deltaTime * 10f);
				yield return null;
			}
		}
	}

}
