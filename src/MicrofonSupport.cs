/*
 * Ties the microphone stand to a kid spot. Sound plays when a character arrives at the kid spot
 * while the microphone sits in its stand. It also plays when the microphone is put in the stand
 * with a character already at the kid spot. One handler serves both placeholders and tells them
 * apart by what was attached. A character leaving mutes only if the microphone is still in the
 * stand.
 */
using UnityEngine;

namespace Zalmera
{
    public class MicrofonSupport : MonoBehaviour
    {
        public Microfon microfonRef;
        public PlaceHolder phMicrofon, phKid;

        void Start()
        {
            phKid.OnWasAttached += HandleWasAttached;
            phKid.OnWasDetached += HandleWasDetached;

            phMicrofon.OnWasAttached += HandleWasAttached;

        }

        void HandleWasAttached(Transform obj)
        {
            if (obj.GetComponent<Character>() != null && microfonRef.transform.parent == phMicrofon.transform)
            {
                microfonRef.VolumeSound(1);
            }
            else if (obj == microfonRef.transform)
            {
                if (phKid.GetComponentInChildren<Character>() != null)
                {
                    microfonRef.VolumeSound(1);
                }
            }

        }

        void HandleWasDetached(Transform obj)
        {
            if (obj.GetComponent<Character>() != null)
            {
                if (microfonRef.transform.parent == phMicrofon.transform)
                {
                    microfonRef.VolumeSound(0);
                }
            }
        }
    }
}
