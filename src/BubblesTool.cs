/*
 * Toggles a particle system each time the PickController reports an action release over a left- or
 * right-hand placeholder. Picking the tool up stops the particles and clears the flag, so the next
 * drop on a hand starts them.
 */
using UnityEngine;

namespace Zalmera
{
    public class BubblesTool : MonoBehaviour
    {
        public ParticleSystem ps;

        private PickController pc;
        private bool isOn;

        private void Start()
        {
            isOn = false;
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnAction += HandleActionMouseUp;
        }

        private void HandleMouseDown()
        {
            ps.Stop();
            isOn = false;
        }

        private void HandleActionMouseUp(Collider2D coll)
        {
            if(coll.tag == "LeftHandPlaceHolder" || coll.tag == "RightHandPlaceHolder")
            {
                if(!isOn)
                {
                    ps.Play();
                }
                else
                {
                    ps.Stop();
                }
                isOn = !isOn;
            }
        }
    }
}
