/*
 * Lets a dragged spoon cut a slice from a cake and hand it to an empty plate or a hand. Passing
 * over a cake placeholder spawns one slice as the spoon's child and switches the cake to its
 * sliced sprite; passing over a plate or hand placeholder moves the slice there, makes it pickable
 * and frees the spoon for another cut.
 */
using UnityEngine;

namespace Zalmera
{
    public class CakeSpoon : MonoBehaviour
    {
        public Transform cakeSlicePrefab;
        public SpriteRenderer sr;
        PickController pc;
        /// <summary>
        /// Blocks a second slice while one is carried; cleared when the slice is handed off.
        /// </summary>
        bool oneTime;
        Transform slice;
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnActionDrag += HandleActionDrag;
        }

        private void HandleActionDrag(Collider2D coll)
        {
            if(coll.tag == "CakePlaceHolder"){
                if(!oneTime){
                    oneTime = true;
                    
                    slice = Instantiate(cakeSlicePrefab);
                    slice.SetParent(transform);
                    slice.localPosition = new Vector3(0,0, -.01f);
                    // Copies the spoon's sorting so the slice draws together with it.
                    slice.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = sr.sortingLayerName;
                    slice.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = sr.sortingOrder;
                    coll.transform.parent.GetComponent<Cake>().Slice();
                }
            }else if (coll.tag == "PlatePlaceHolder")
            {
                // A plate that already holds something is skipped and the slice stays on the
                // spoon.
                if (slice != null && coll.GetComponent<PlaceHolder>().IsEmpty)
                {
                    oneTime = false;
                    PickController parentPC = coll.transform.parent.GetComponent<PickController>();
                    if (parentPC != null && parentPC.MainSprite != null)
                    {
                        slice.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = parentPC.MainSprite.sortingLayerName;
                        slice.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = parentPC.MainSprite.sortingOrder;
                    }
                    
                    // Turns on the slice's colliders and movement so it can be picked up on its
                    // own after the hand-off.
                    slice.GetComponent<BoxCollider2D>().enabled = true;
                    slice.GetComponent<PolygonCollider2D>().enabled = true;
                    slice.GetComponent<PickController>().disableMove = false;
                    slice.SetParent(coll.transform);
                    slice.localPosition = new Vector3(0, -.3f, -.01f);
                    slice = null;
                }
                
            }else if(coll.tag == "LeftHandPlaceHolder" || coll.tag == "RightHandPlaceHolder"){
                
                // Hands take the slice without an emptiness check and keep its current sorting.
                if(slice != null){
                    oneTime = false;

                    slice.GetComponent<BoxCollider2D>().enabled = true;
                    slice.GetComponent<PolygonCollider2D>().enabled = true;
                    slice.GetComponent<PickController>().disableMove = false;
                    slice.SetParent(coll.transform);
                    slice.localPosition = new Vector3(0, -.3f, -.01f);
                    slice = null;
                    
                }
            }
        }
    }
}
