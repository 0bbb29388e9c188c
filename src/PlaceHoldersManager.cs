/*
 * While an object is held, only the listed placeholder colliders whose tag appears in that
 * object's targetTag stay enabled; on release all of them are enabled again. It subscribes to
 * EventsManager in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

namespace Zalmera
{
    public class PlaceHoldersManager : MonoBehaviour
    {
        public Collider2D[] placeholders;

        void Start()
        {
            EventsManager.Instance.OnCurrentPickedObj += HandleCurrentPickedObj;
            EventsManager.Instance.OnCurrentReleasedObj += HandleCurrentReleasedObj;
        }

        void OnDestroy()
        {
            EventsManager.Instance.OnCurrentPickedObj -= HandleCurrentPickedObj;
            EventsManager.Instance.OnCurrentReleasedObj -= HandleCurrentReleasedObj;
        }

        void HandleCurrentPickedObj(PickController pc)
        {
            foreach (var coll in placeholders)
            {
                coll.enabled = false;
                // Each collider is switched off first and back on if any entry from
                // Utilities.SplitStringComma equals its tag, so a collider not named there stays
                // off until release.
                foreach (var s in Utilities.SplitStringComma(pc.targetTag))
                {
                    if (s == coll.gameObject.tag)
                    {
                        coll.enabled = true;
                    }
                }
            }
        }

        void HandleCurrentReleasedObj(PickController pc)
        {
            foreach (var coll in placeholders)
            {
                coll.enabled = true;
            }
        }
    }
}
