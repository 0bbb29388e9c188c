/*
 * Lets a piece of food be eaten bite by bite while held at a mouth placeholder. Entering the mouth
 * starts a bite every 0.75 s, each bite shows the next sprite and plays a sound, and leaving the
 * mouth or releasing the mouse stops biting. After the last bite the food sprite hides unless
 * doNotDestroy is set, and the next mouse release destroys the object.
 */
using UnityEngine;

namespace Zalmera
{
    public class EdibleFood : MonoBehaviour {

        public int Index;
        public bool doNotDestroy;
        public SpriteRenderer sr;
        public Sprite[] sprites;
        public AudioClip[] clips;
        PickController pc;
        float lastTimeActionDrag;
        Collider2D targetCollider;
        bool isEating;
        int spriteIndex;
        bool canBeDestroyed;
        void Start () {
            pc = GetComponent<PickController>();
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnWasAttached += HandleWasAttached;
        }

        private void HandleWasAttached(PlaceHolder ph){
            if(this.gameObject != null){
                // When attached to a mouth, the food's renderers go one order above the mouth
                // sprite and the food is dropped at the bottom y given by the PickController above
                // the mouth's parent.
                if(ph.tag == "MouthPlaceHolder"){
                    //change order
                    
                    foreach(SpriteRenderer r in this.GetComponentsInChildren<SpriteRenderer>()){
                        r.sortingOrder = ph.GetComponent<SpriteRenderer>().sortingOrder + 1;
                    }
                    pc.Drop(false
                    , ph.transform.parent.GetComponentInParent<PickController>().GetYPosAtBottom);
                }
            }
            
        }

        void Eaten()
        {
            // With three sprites, bites move spriteIndex to 1, 2, then 3, which equals the length
            // and ends eating; the clamp keeps it from passing the length.
            spriteIndex = Mathf.Clamp(spriteIndex + 1, 0, sprites.Length);
            if (spriteIndex == sprites.Length)
            {
                CancelInvoke("Eaten");
                sr.gameObject.SetActive(doNotDestroy);
                canBeDestroyed = true;
            }
            else {
                sr.sprite = sprites[spriteIndex];
            }
            // The sound for bite n is clips[n - 1].
            if(clips.Length >= spriteIndex){
                SoundManager.Instance.Play(SoundManager.SoundType.Effect
                ,clips[spriteIndex - 1].name);
            }
        }

        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if (coll.tag == "MouthPlaceHolder"){
                if(!isEating){
                    isEating = true;
                    InvokeRepeating("Eaten", .75f, .75f);
                }
                
            }
            
            lastTimeActionDrag = Time.time;
        }
        private void HandleMouseDrag()
        {
            if (lastTimeActionDrag + .01f > Time.time)
            {
                return;
            }

            if (targetCollider != null)
            {
                Bounds b = targetCollider.bounds;
                if (!b.Contains(new Vector2(transform.position.x, transform.position.y)) 
                    && isEating)
                {
                    isEating = false;
                    CancelInvoke("Eaten");
                }

            }
        }
        private void HandleMouseUp()
        {

            isEating = false;
            CancelInvoke("Eaten");
            // Food with doNotDestroy set stays after being eaten.
            if (!doNotDestroy && canBeDestroyed) {
                Destroy(this.gameObject);
            }
        }
        public void Respawn()
        {
            GetComponent<ThrowableObject>().Respawn();
        }
    }
    
}
