/*
 * Tracks a cereal bowl's fill level from 0 to 3 and shows the matching sprite for the current
 * cereal type; cereal boxes call AddCereals, RemoveCereals takes one level away, and dropping the
 * bowl in the garbage empties it.
 */
using System;
using UnityEngine;

namespace Zalmera
{
    public class Bowl : MonoBehaviour {

        public CerealsType Type;
        public SpriteRenderer srCereals;
        PickController pc;
        public bool IsEmpty{
            get{
                // Empty means the cereal sprite object is inactive, which AddCereals,
                // RemoveCereals at level 0 and ClearBowl keep in step with CounterState.
                return !srCereals.gameObject.activeSelf;
            }
        }
        public int CounterState;
        public Sprite[] cereals1;
        public Sprite[] cereals2;
        void Start () {
            pc = GetComponent<PickController>();
            pc.OnAction += HandleAction;
        }
        private void HandleAction(Collider2D coll)
        {
            if (coll.tag == "GarbagePlaceHolder")
            {

                Invoke("ClearBowl", .3f);
            }
            
        }
        public void AddCereals(CerealsType type){
            srCereals.gameObject.SetActive(true);
            Type = type;
            // Capped at 3: an empty bowl goes 1, 2, 3 and then stays at 3, and the sprite index is
            // the level minus one. The last added type picks the sprite set for all levels.
            CounterState = Mathf.Clamp(CounterState + 1, 0, 3);
            if(Type == CerealsType.CornFlakes){
                srCereals.sprite = cereals1[CounterState - 1];
            }else if(Type == CerealsType.CircleFlakes){
                srCereals.sprite = cereals2[CounterState - 1];
            }
        }
        public CerealsType RemoveCereals(){
            CounterState = Mathf.Clamp(CounterState - 1, 0, 3);
            if(CounterState == 0){
                srCereals.gameObject.SetActive(false);
                
            }else{
                if(Type == CerealsType.CornFlakes){
                    srCereals.sprite = cereals1[CounterState - 1];
                }else if(Type == CerealsType.CircleFlakes){
                    srCereals.sprite = cereals2[CounterState - 1];
                }
                
            }
            // Returns the stored type even when the bowl was already empty.
            return Type;
        }
        public void ClearBowl(){
            CounterState = 0;
            srCereals.gameObject.SetActive(false);
        }
    }
}
