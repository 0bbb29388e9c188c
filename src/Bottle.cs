/*
 * Lets a draggable bottle pour into glasses, refill at a running sink tap and be emptied in the
 * garbage, reacting to drag and drop events from the PickController on the same object.
 * HandleActionDrag snaps and tilts the bottle over a target and pours, HandleMouseDrag undoes that
 * pose once the bottle leaves the target, and HandleAction runs on drop. The counter holds how
 * many pours remain before the bottle reads as empty, and milk bottles refill themselves on a
 * timer.
 */
using System;
using UnityEngine;

namespace Zalmera
{
    public class Bottle : MonoBehaviour
    {
        public LiquidType Type;
        public SpriteRenderer sr;
        public SpriteRenderer srLiquid;
        public Sprite[] sprites;
        PickController pc;
        float lastTimeActionDrag;
        Collider2D targetCollider;
        /// <summary>
        /// Set after one pour and cleared only by Reset, so staying over the glass pours once per
        /// visit.
        /// </summary>
        bool oneTime;
        int counter;
        /// <summary>
        /// Pours per fill; with 3 the bottle goes empty on the third ClearBottle call.
        /// </summary>
        public int defCounter = 3;
        void Start()
        {
            counter = defCounter;
            pc = GetComponent<PickController>();
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnAction += HandleAction;
            
        }
        void Reset()
        {
            
            sr.transform.localEulerAngles = Vector3.zero;
            sr.transform.localPosition = Vector3.zero;
            srLiquid.gameObject.SetActive(false);
            oneTime = false;

        }
        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if (coll.tag == "GlassPlaceHolder")
            {
                Glass g = coll.transform.parent.GetComponent<Glass>();
                if (Type != LiquidType.None)
                {
                    // Tilts a bottle that still holds liquid over the glass; an empty one stays upright.
                    sr.transform.localEulerAngles = new Vector3(0, 0, -100);
                    sr.transform.position = coll.transform.GetChild(0).position;
                }
                
                srLiquid.transform.position = sr.transform.GetChild(0).position;
                
                if (!oneTime && Type != LiquidType.None && g.Type == LiquidType.None)
                {
                    oneTime = true;
                    if (Type == LiquidType.Milk)
                    {
                        g.PutMilk();
                    }
                    else if (Type == LiquidType.Water)
                    {
                        g.PutWater();
                    }
                    ClearBottle();
                }
            }
            else if (coll.tag == "SinkPlaceHolder")
            {
                
                bool canPutWater = false;
                // The sink counts as a source if any SinkTap under the placeholder's parent is on.
                foreach (SinkTap st in coll.transform.parent.GetComponentsInChildren<SinkTap>())
                {
                    if (st.IsOn)
                    {
                        canPutWater = true;
                        break;
                    }
                }

                if (canPutWater)
                {
                    sr.transform.position = coll.transform.GetChild(0).position;
                    PutWater();
                }
            }
            
            lastTimeActionDrag = Time.time;
        }
        private void HandleMouseDrag()
        {
            // Skips mouse-drag ticks within 0.01 s of an action drag, so the bottle is not reset
            // while it is still reported over the target.
            if (lastTimeActionDrag + .01f > Time.time)
            {
                return;
            }

            if (targetCollider != null)
            {
                // Leaving the target's bounds restores the upright pose and lets the next visit
                // pour again.
                if (!targetCollider.bounds.Contains(transform.position))
                {
                    Reset();
                }

            }
        }
        private void HandleAction(Collider2D coll)
        {
            if (coll.tag == "GarbagePlaceHolder")
            {
                // A garbage drop calls ClearBottle after 0.3 s, which removes one pour per drop.
                Invoke("ClearBottle", .3f);
            }
            Reset();
        }
        public void PutWater()
        {
            // A water bottle is left as it is; milk or empty bottles become full water bottles.
            if (Type == LiquidType.None || Type == LiquidType.Milk)
            {
                Type = LiquidType.Water;
                sr.sprite = sprites[1];
                counter = defCounter;
            }
        }
        public void ClearBottle(){
            counter = Mathf.Clamp(counter - 1, 0, defCounter);
            if (Type == LiquidType.Milk)
            {
                // Each milk pour restarts the 30 s timer, so the refill comes 30 s after the last
                // pour, even if the bottle was not yet empty.
                CancelInvoke("InvokeRefill");
                Invoke("InvokeRefill", 30);
            }
            if(counter == 0){
                Type = LiquidType.None;
                sr.sprite = sprites[0];
            }
        }
        void InvokeRefill(){
            Type = LiquidType.Milk;
            sr.sprite = sprites[1];
            counter = defCounter;
        }
    }
}
