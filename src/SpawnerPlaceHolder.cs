/*
 * Spawns a prefab under the mouse each time the holder is clicked, with an optional sprite
 * sequence acting as a stock that empties with each click.
 */
namespace Zalmera
{
    using UnityEngine;

    public class SpawnerPlaceHolder: MonoBehaviour {
    
        public Transform prefab;
    
        public int counter = -1;
    
        public SpriteRenderer sr;
        public Sprite[] spriteStates;
    
        /// <summary>
        /// counter becomes the index of the sprite currently shown; with no match it keeps its set
        /// value.
        /// </summary>
        private void Start(){
            if(sr != null && spriteStates.Length > 0){
                for (int i = 0; i < spriteStates.Length; i++) {
                    if (sr.sprite == spriteStates [i]) {
                        counter = i;
                    }
                }
            }
        }

        private void OnMouseDown(){
            AtachToMouse();
        }
        private void AtachToMouse(){
            // -1 means no stock limit; with three states starting on state 2, clicks spawn twice
            // while counter falls 2, 1, 0, after which spawning stops.
            if (counter == -1 || counter > 0) {
                Transform spawned = Instantiate(prefab);
                spawned.position = new Vector3(InputManager.Instance.GetMousePosition.x,InputManager.Instance.GetMousePosition.y,spawned.position.z);
                spawned.GetComponent<PickController>().EnablePick();
                spawned.parent = null;
    
                if (prefab.name.Contains ("Cookie")) {
                    EventsManager.Instance.TriggerShowHeart (HeartType.CookieBox);
                }
            }
            if(sr != null && spriteStates.Length > 0){                                                                      
                counter = Mathf.Clamp(counter-1, 0, spriteStates.Length-1);
                sr.sprite = spriteStates[counter];
            }
            
        }
    
        /// <summary>
        /// Refills the stock by jumping back to the last sprite state.
        /// </summary>
        public void Reset(){
            counter = spriteStates.Length-1;
            if(sr != null && spriteStates.Length > 0){                                                                      
                sr.sprite = spriteStates[counter];
            }
        }
    
    }
}
