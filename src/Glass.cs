/*
 * Lets a held glass be filled at a sink, drunk at a mouth or emptied into garbage, driven by
 * PickController events. HandleActionDrag reacts while the glass overlaps a target and stores that
 * collider, and HandleMouseDrag resets the pose once the glass leaves its bounds. The liquid
 * sprite is indexed by the LiquidType value, with a half second delay after pouring before the new
 * sprite shows.
 */
namespace Zalmera
{
    using UnityEngine;
    using System;

    public class Glass : MonoBehaviour
    {
        public LiquidType Type;
        public SpriteRenderer sr;
        public Sprite[] sprites;
    
        private PickController pc;
        private float lastTimeActionDrag;
        private Collider2D targetCollider;
        private float delay;
    
        private void Start()
        {
            pc = GetComponent<PickController>();
    
            pc.OnMouseDown += HandleMouseDown;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnAction += HandleAction;
            pc.OnMouseUp += HandleMouseUp;
        }
    
        /// <summary>
        /// Clears the drinking timer and moves the liquid sprite back under the glass.
        /// </summary>
        private void Reset()
        {
            delay = 0;
            sr.transform.localPosition = Vector3.zero;
        }
    
        private void HandleMouseDown()
        {
            Reset();
        }
        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if(coll.tag == "SinkPlaceHolder"){
                // Water is poured only when at least one SinkTap under the sink placeholder's
                // parent is on; the liquid sprite then moves to the placeholder's first child.
                bool openedOne = false;
                foreach (SinkTap item in coll.transform.parent.GetComponentsInChildren<SinkTap>()) {
                    if(item.IsOn){
                        openedOne = true;
                        break;
                    }
                }
                if(openedOne){
                    sr.transform.position = coll.transform.GetChild(0).position;
                    PutWater();
                }
            }
            else if(coll.tag == "MouthPlaceHolder"){
    
                // The first frame at the mouth arms a timer half a second ahead; Reset sets it
                // back to 0, so leaving the mouth restarts the wait.
                if (delay == 0)
                    delay = Time.time+0.5f;
    
                if(delay < Time.time){
                    if(Type == LiquidType.Milk || Type == LiquidType.Water){
                        SoundManager.Instance.Play(SoundManager.SoundType.Effect,"Drinking from Container",1,false,false,true,0);
                    }
                    ClearGlass();
                }
            }
    
            lastTimeActionDrag = Time.time;
        }
        private void HandleMouseDrag()
        {
            // Drag events within 0.01 seconds of an action drag are skipped, so the bounds check
            // only runs once the glass stops touching the target.
            if(lastTimeActionDrag+0.01f > Time.time){
                return;
            }

            if(targetCollider != null){
                if(!targetCollider.bounds.Contains(transform.position)){
                    Reset();
                }
            }
        }
        private void HandleAction(Collider2D coll)
        {
    
            if(coll.tag == "GarbagePlaceHolder")
            {
                Invoke("ClearGlass",0.3f);
            }
            Reset();
        }
        private void HandleMouseUp()
        {
            if(targetCollider != null){
                if(targetCollider.tag == "GarbagePlaceHolder" || targetCollider.tag == "LeftHandPlaceHolder" || targetCollider.tag == "RightHandPlaceHolder"){
                    return;
                }
            }
    
            // Glasses over garbage or a hand placeholder return above and stay where they are; all
            // others are dropped.
            pc.Drop(true,-9999);
            Reset();
    
        }
        public void PutWater(){
            // Only an empty or milk glass becomes water, so pouring water into water plays no
            // sound.
            if(Type == LiquidType.None || Type == LiquidType.Milk){
                Type = LiquidType.Water;
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Kitchen - Pour Drink", 1, false, false, true,0);

                Invoke("InvokeRefillSprite",0.5f);
            }
        }
        public void PutMilk(){
            if(Type == LiquidType.None || Type == LiquidType.Water){
                Type = LiquidType.Milk;
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Kitchen - Pour Drink", 1, false, false, true,0);
                Invoke("InvokeRefillSprite",0.5f);
            }
        }
        public void ClearGlass(){
            Type = LiquidType.None;
            sr.sprite = sprites[(int)Type];
        }

        public void InvokeRefillSprite()
        {
            sr.sprite = sprites[(int)Type];
        }
    }
}
