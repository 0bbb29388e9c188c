/*
 * When the PlaceHolder on this object accepts something and the object has more than one child,
 * every PickController beneath it other than the new object is told to Drop. Without a PlaceHolder
 * nothing is subscribed.
 */
using UnityEngine;

namespace Zalmera
{
    public class DetachObject : MonoBehaviour
    {
        void Start()
        {
            if (GetComponent<PlaceHolder>() != null)
            {
                GetComponent<PlaceHolder>().OnWasAttached += HandleWasAttached;
            }
        }

        public void HandleWasAttached(Transform obj)
        {
            if (transform.childCount > 1)
            {                
                foreach (var pick in GetComponentsInChildren<PickController>())
                {
                    if (pick.transform != obj)
                    {
                        pick.Drop(true, -9999);
                    }
                }
            }
        }
    }
}
