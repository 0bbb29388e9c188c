/*
 * Receives thrown objects dropped into a bin or toilet, slides them from one point to another
 * while shrinking them, then destroys or respawns them. The PlaceHolder attach event runs
 * HandleWasAttached, which starts the YAnim coroutine. When sr is set, the lid covers are opened
 * and closed around that animation, sprite sorting is changed and the object is faded out. Open
 * and Close keep isOpen in step, so each lid sound plays once per change.
 */
namespace Zalmera
{
    using UnityEngine;
    using System.Collections;

    public class Garbage : MonoBehaviour
    {
        public bool isWC;
        public SpriteRenderer sr;
        public int spriteOrder;
        public GameObject[] covers;
        public Transform[] points;
    
        private PickController pc;
        private bool isOpen;
    
        private void Start()
        {
            GetComponent<PlaceHolder>().OnWasAttached += HandleWasAttached;
        }
        public void HandleWasAttached(Transform obj)
        {
            // Only objects carrying ThrowableObject are handled; anything else that is attached
            // stays untouched.
            if(obj.GetComponent<ThrowableObject>() == null)return;

            if(isWC){
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Bathroom - Toilet Flush", 1, false, false, true, 0, null, false);
            }
            
            // sr only acts as a switch here: without it, no sorting, lid, fade or pick disabling
            // happens.
            if (sr != null) {
                foreach (var item in obj.GetComponentsInChildren<SpriteRenderer>(true)) {
                    item.sortingOrder = spriteOrder;
                }
                obj.GetComponent<PickController>().DisablePick();
            }

            StartCoroutine(YAnim(obj));
        }

        private IEnumerator YAnim(Transform obj)
        {
            if (sr != null)
                Open();
            float counter = 0;
            obj.SetParent(this.transform);
            // Each frame adds 0.05, so the move from points[0] to points[1] and the shrink to half
            // size take 20 frames.
            while(counter < 1){
                counter = Mathf.Clamp(counter+0.05f, 0, 1);
                obj.localPosition = Vector3.Lerp(points[0].localPosition, points[1].localPosition, counter);
                obj.localScale = Vector3.Lerp(Vector3.one, Vector3.one*0.5f, counter);
                yield return null;
            }
            if (sr != null) {
                foreach (var sprite in obj.GetComponentsInChildren<SpriteRenderer>()) {
                    sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,0f);
                }
            }

            if(obj.GetComponent<ThrowableObject>().NeedToBeDestroyed){
                Destroy(obj.gameObject);
            }
            else{
                obj.GetComponent<ThrowableObject>().Respawn();
            }

            if (sr != null)
                Close();
            
        }
        public void Open(){
            if (!isOpen) {
                // All covers are hidden first so that only covers[1] shows; covers needs at least
                // two entries.
                foreach (var item in covers) {
                    item.SetActive(false);
                }
                covers[1].SetActive(true);
                isOpen = true;
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Bathroom Bin Open", 1, false, false, true, 0);
            }
        }
        public void Close(){
            if(isOpen){
                foreach (var item in covers) {
                    item.SetActive(false);
                }
                covers[0].SetActive(true);
                isOpen = false;
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Bathroom Bin Close", 1, false, false, true, 0);
            }
        }
    }
}
