/*
 * Toggles a train lever that starts or stops the locomotive on each mouse release while its sprite
 * swings 90 degrees.
 */
namespace Zalmera
{
    using UnityEngine;
    using System.Collections;

    public class TrainLever : MonoBehaviour
    {
        public Wagon locomotive;
        public SpriteRenderer srLever;
        public bool IsActive{ get; set; }

        private PickController pc;
        private bool isAnim;
        private bool sign;

        private TrainBarrier tempBarrier;

        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            // Clicks during the swing are ignored; movement changes at once, but sign only flips
            // when the animation ends, so the lever alternates between start and stop.
            if (isAnim)
                return;


            SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Train Lever", 1, false, false, true, 0);

            isAnim = true;
            StartCoroutine (YAnim ());
            if (!sign) {
                IsActive = true;
                locomotive.StartMoving ();
            } else {
                IsActive = false;
                locomotive.StopMoving ();
            }


        }
        IEnumerator YAnim()
        {
            float counter = 0;
            int signVal = sign ? -1 : 1;

            float from = srLever.transform.localEulerAngles.z;
            // With sign false the lever turns from its angle to that angle minus 90; with sign
            // true it turns back by plus 90.
            float to = srLever.transform.localEulerAngles.z-(90*signVal);

            while(counter < 1){
                // Adding Time.deltaTime makes the swing last about one second regardless of frame
                // rate.
                counter =  Mathf.Clamp(counter+Time.deltaTime, 0, 1);
                srLever.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(from,to,counter));
                yield return null;
            }
            isAnim = false;
            sign = !sign;
            
        }


    }
}
