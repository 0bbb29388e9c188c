/*
 * Pours cereal into a bowl while the box is dragged over a cereal placeholder: the box tilts, the
 * bowl gains one level and a pour sound plays. Releasing the mouse or moving out of the
 * placeholder's bounds straightens the box, stops the sound and rearms dropCereals, so each
 * separate visit adds exactly one level.
 */
using System;
using UnityEngine;

namespace Zalmera{
    public class CerealsBox : MonoBehaviour {

        public CerealsType Type;
        public SpriteRenderer sr;
        PickController pc;
        float lastTimeActionDrag;
        Collider2D targetCollider;
        bool dropCereals;
        AudioController ac;
        void Start () {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,
                "Kitchen - Pour Cereal"
                ,1
                ,false
                ,transform
                ,true);
            
        }

        private void HandleMouseUp()
        {
            sr.transform.localEulerAngles = Vector3.zero;
            dropCereals = false;
            ac.Stop();
        }

        void HandleActionDrag(Collider2D coll){
            targetCollider = coll;
            if(coll.tag == "CerealsPlaceHolder"){
                sr.transform.localEulerAngles = new Vector3(0, 0, -45);
                //empty out cereals
                if(!dropCereals){
                    coll.transform.parent.GetComponent<Bowl>().AddCereals(Type);
                    dropCereals = true;
                    if(!ac.IsPlaying){
                        ac.Play();
                    }
                }

            }
            lastTimeActionDrag = Time.time;
        }
        private void HandleMouseDrag()
        {
            // Mouse-drag ticks within 0.01 s of an action drag are ignored so the box is not
            // straightened while still over the target.
            if(lastTimeActionDrag + .01f > Time.time){
                return;
            }
            
            if(targetCollider != null){
                if(!targetCollider.bounds.Contains(transform.position))
                {
                    sr.transform.localEulerAngles = Vector3.zero;
                    dropCereals = false;
                    ac.Stop();
                }
            }
        }
    }
}
