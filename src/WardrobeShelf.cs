/*
 * Makes objects that land on the shelf part of it: any colliding object other than the toddler or
 * the nanny has all its sprite renderers moved to the Default layer at defSortingOrder (-50 unless
 * set) and is re-parented under parentGameObject.
 */
using UnityEngine;

namespace Zalmera
{
    public class WardrobeShelf : MonoBehaviour
    {
        public Transform parentGameObject;
        public int defSortingOrder = -50;

        void OnCollisionEnter2D(Collision2D coll)
        {
            if(coll.transform.CompareTag("Toddler") || coll.transform.CompareTag("Nanny"))
            {
                return;
            }

            SpriteRenderer[] srs = coll.transform.GetComponentsInChildren<SpriteRenderer>();
            for(int i = 0; i < srs.Length; i++)
            {
                srs[i].sortingLayerName = "Default";
                srs[i].sortingOrder = defSortingOrder;
            }
            coll.transform.SetParent(parentGameObject);
        }


    }
}
