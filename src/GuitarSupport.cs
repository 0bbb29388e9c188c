/*
 * When a Character is attached to this support's placeholder, the referenced guitar is moved under
 * that character's right-hand placeholder. It is placed at that placeholder's "pivot" child and
 * set playing at full volume. Detaching does nothing.
 */
using UnityEngine;

namespace Zalmera
{
    public class GuitarSupport : MonoBehaviour
    {

        public Guitar guitarRef;
        public PlaceHolder ph;

        void Start()
        {
            ph.OnWasAttached += HandleWasAttached;
            ph.OnWasDetached += HandleWasDetached;
        }

        void HandleWasAttached(Transform obj)
        {
            if (obj.GetComponent<Character>() != null)
            {
                Character chRef = obj.GetComponent<Character>();
                guitarRef.transform.SetParent(chRef.phRightHand);
                guitarRef.transform.position = chRef.phRightHand.FindChild("pivot").transform.position;

                guitarRef.PutInHand(1);
            }
        }

        void HandleWasDetached(Transform obj)
        {
        }
    }
}
