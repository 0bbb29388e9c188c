using UnityEngine;

namespace Zalmera{
	public class ShelfItems : MonoBehaviour {

		// Use this for initialization
		void Start () {

			GetComponent<PlaceHolder>().OnWasAttached += HandleWasAttached;
			GetComponent<PlaceHolder>().OnWasDetached += HandleWasDetached;

		}

		private void HandleWasAttached(Transform obj){

			RefreshOrder();

		}

		private void HandleWasDetached(Transform obj){

			Invoke("RefreshOrder", 0.1f);
		}



		//This is to order the items so we can make a correct distribution of items in a shelf...
		private void RefreshOrder(){

			var items = GetComponentsInChildren<PickController>();

			for (int i = 0; i < items.Length; i++)
			{

				// Items wider than 2 shrink to 65%, only while still at scale 1, so repeat layouts
				// don't shrink them again.
				if(items[i].Width > 2f){
					if(items[i].transform.localScale.x == 1f)
						items[i].transform.localScale *= 0.65f;
				}

				items[i].RecalculateBounds();

				float posX = 0;

				// Each center is 0.55 of its width past the neighbour's; widths 2 and 1 give x
				// 1.1, then 1.1 + 1.1 + 0.55 = 2.75.
				if(i == 0)
					posX = items[i].Width * 0.55f;
				else
					posX = items[i-1].transform.localPosition.x + items[i-1].Width * 0.55f + (items[i].Width * 0.55f);

				items[i].transform.localPosition = new Vector3(posX,0.1f,items[i].transform.localPosition.z);

			}
		}

	}

}
