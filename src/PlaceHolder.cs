/*
 * A drop target for picked objects. Attached decides whether to accept an object, may parent it at
 * pivot and set its angle, may copy its own sorting order to its children, then raises
 * OnWasAttached. Detached tells the object's PickController first and then raises OnWasDetached.
 * Unless doNotAddToList is set, each holder registers itself with GameManager in Start.
 */
using UnityEngine;
using System;

namespace Zalmera
{
    public class PlaceHolder : MonoBehaviour, IAttached, IDetached
    {
        public Action<Transform> OnWasAttached;
        public Action<Transform> OnWasDetached;

        public bool acceptMultiObjs;
        public bool attach;
        public bool setSortingOrder;
        public bool setToPivotZ;
        public bool doNotAddToList;

        public Transform pivot;

        /// <summary>
        /// True when neither this object nor any active descendant has a PickController.
        /// </summary>
        public bool IsEmpty 
        {
            get
            {
                return GetComponentsInChildren<PickController>().Length > 0 ? false : true;
            }
        }

        public bool IsActive
        {
            get
            {
                return gameObject.activeSelf;
            }
        }

        public bool IsColliderEnable
        {
            get
            {
                return GetComponent<Collider2D>().enabled;
            }
        }

        Collider2D _coll;

        /// <summary>
        /// Cached here for ColliderEnable; IsColliderEnable looks the collider up on every call
        /// instead.
        /// </summary>
        void Awake()
        {
            _coll = GetComponent<Collider2D>();
        }

        public bool ColliderEnable
        {
            get
            {
                return _coll.enabled;
            }
            set
            {
                _coll.enabled = value;
            }
        }

        void Start()
        {
            if (!doNotAddToList)
            {
                GameManager.Instance.allPlaceHolders.Add(this);
            }
        }

        public void Attached(Transform obj)
        {
            // A holder tagged as a left or right hand whose parent is a Toddler ignores Toddler
            // objects entirely and raises no event.
            if (transform.parent != null && transform.parent.CompareTag("Toddler") && obj.CompareTag("Toddler"))
            {
                if (transform.CompareTag("LeftHandPlaceHolder") || transform.CompareTag("RightHandPlaceHolder"))
                {
                    return;
                }
            }

            // A full holder without acceptMultiObjs also returns before any event.
            if (!IsEmpty && !acceptMultiObjs)
            {
                return;
            }

            // Parenting happens only with attach set and a pivot given; otherwise the object stays
            // where it is, but listeners still receive OnWasAttached.
            if (attach && pivot != null)
            {
                if (obj.GetComponent<PickController>() != null)
                {
                    obj.GetComponent<PickController>().RigidbodyObj.isKinematic = true;
                }
                obj.SetParent(transform);
                if (pivot != null)
                {
                    if (!setToPivotZ)
                    {
                        // Without setToPivotZ the object keeps its own z, so only x and y follow
                        // the pivot.
                        obj.localPosition = new Vector3(pivot.localPosition.x, pivot.localPosition.y, obj.localPosition.z);
                    }
                    else
                    {
                        obj.localPosition = pivot.localPosition;
                    }
                    // some prefabs in-hand angle is 180 degree, that's why it use this check.
                    if (obj.GetComponent<Guitar>() != null)
                    {
                        obj.localEulerAngles = obj.GetComponent<Guitar>().inHandAndgle;
                    }
                    else if (obj.GetComponent<Leadder>() != null)
                    {
                        obj.localEulerAngles = new Vector3(0f, 0f, obj.GetComponent<Leadder>().angle);
                    }
                    else
                    {
                        obj.localEulerAngles = pivot.localEulerAngles;
                    }
                }

                // The object's PickController hears of the attach before this holder's own
                // listeners.
                if (obj.GetComponent<PickController>() != null)
                {
                    obj.GetComponent<PickController>().TriggerWasAttached(this);
                }
            }

            if (setSortingOrder)
            {
                // Includes inactive children. Every renderer except the holder's own takes the
                // holder's order, so the holder needs a SpriteRenderer.
                foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>(true))
                {
                    if (sr != GetComponent<SpriteRenderer>())
                    {
                        sr.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
                    }
                }
            }

            if (OnWasAttached != null)
            {
                OnWasAttached(obj);
            }
        }

        public void Detached(Transform obj)
        {
            if (obj.GetComponent<PickController>() != null)
            {
                obj.GetComponent<PickController>().TriggerWasDetached(this);
            }

            if (OnWasDetached != null)
            {
                OnWasDetached(obj);
            }
        }
    }
}
