/*
 * Keeps a stack of plates on fixed pivots in a closet. Respawned objects whose tag is in tags are
 * placed on the first empty pivot with picking disabled, and clicking the closet hands the top
 * plate, on the occupied pivot with the highest index, to the player at the mouse position.
 */
using UnityEngine;

namespace Zalmera
{
    public class ClosetPlates : MonoBehaviour
    {
        public string[] tags;
        public Transform[] pivots;
        void Start()
        {
            EventsManager.Instance.OnRespawnThrowableObj += HandleRespawnThrowableObj;
        }

        void OnDestroy(){
            // Unsubscribes so the events manager does not call back into a destroyed closet.
            EventsManager.Instance.OnRespawnThrowableObj -= HandleRespawnThrowableObj;
        }

        private void OnMouseDown()
        {
            AtachToMouse();
        }
        private void AtachToMouse()
        {
            for (int i = pivots.Length - 1; i >= 0; i--)
            {
                if (pivots[i].childCount > 0)
                {
                    // Keeps the plate's own z so its depth does not change.
                    pivots[i].GetChild(0).position = new Vector3(InputManager.Instance.GetMousePosition.x, InputManager.Instance.GetMousePosition.y, pivots[i].GetChild(0).position.z);
                    pivots[i].GetChild(0).GetComponent<PickController>().EnablePick();
                    pivots[i].GetChild(0).parent = null;
                    return;
                }
            }

        }

        private void HandleRespawnThrowableObj(Transform obj)
        {
            if (!CheckForObjTag(obj.gameObject.tag))
            {
                return;
            }
            Arrange(obj);
        }
        private bool CheckForObjTag(string tag){
            foreach (string t in tags)
            {
                if(tag == t){
                    return true;
                }
            }
            return false;
        }
        public void Arrange(Transform obj){
            int pivotIndex = 0;
            //Remove parent
            obj.SetParent(null);
            // Objects holding food are detached but not put back on a pivot.
            if(obj.GetComponentsInChildren<EdibleFood>().Length > 0)
                return;
            
            //Add to pivot
            for (int i = 0; i < pivots.Length; i++)
            {
                if(pivots[i].childCount == 0){
                    obj.GetComponent<PickController>().ParentObj = pivots[i];
                    obj.parent = pivots[i];
                    // Uses the object's world z as its local z under the pivot.
                    obj.localPosition = new Vector3(0, 0,obj.position.z);
                    obj.GetComponent<PickController>().DisablePick();
                    // With no free pivot, pivotIndex stays 0 and the plate is left detached, though
                    // its sorting is still set.
                    pivotIndex = i;
                    break;
                }
            }
            
            //Set Sorting Order from 1
            foreach (SpriteRenderer sr in obj.GetComponentsInChildren<SpriteRenderer>())
            {
                sr.sortingLayerName = "S_ACTIVE";
                // Order grows with the pivot index so plates higher in the stack draw on top; a
                // plate on pivot 2 gets order 3.
                sr.sortingOrder = 1 + pivotIndex;
            }

        }
    }
}
