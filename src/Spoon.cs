/*
 * Lets a held spoon scoop cereal from a bowl, empty it at a mouth or into garbage, and sit in a
 * character's hand, all driven by PickController events. HandleActionDrag stores the overlapped
 * collider and tilts the spoon, and HandleMouseDrag levels it once the spoon leaves that collider.
 * HandleMouseUp either keeps the spoon held by a hand or garbage target or drops it. Whether the
 * spoon holds cereal is read from the active state of srCereals.
 */
namespace Zalmera
{
    using UnityEngine;
    using System;

    public class Spoon : MonoBehaviour
    {
        public CerealsType Type;
        public SpriteRenderer sr;
        public SpriteRenderer srCereals;

        public Sprite[] cereals;

        private PickController pc;
        private float lastTimeActionDrag;
        private Collider2D targetCollider;

        public bool IsEmpty 
        { 
            get{
                return !srCereals.gameObject.activeSelf;
            }
        }

        private void Start()
        {
            pc = GetComponent<PickController>();

            pc.OnMouseDown += HandleMouseDown;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnAction += HandleAction;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnWasAttached += HandleWasAttached;
        }

        private void HandleMouseDown()
        {
            // Clears the mirrored scale that a right hand may have set.
            transform.localScale = Vector3.one;
        }
        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if(coll.tag == "CerealsPlaceHolder"){
                // An empty spoon tilts to -45 degrees over the bowl but only takes cereal when the
                // bowl has some; the sprite index is the removed cereal type's numeric value minus
                // one.
                if(IsEmpty){
                    Bowl bowl = coll.transform.parent.GetComponent<Bowl>();
                    sr.transform.localEulerAngles = new Vector3(0,0,-45);
                    if(!bowl.IsEmpty){
                        srCereals.sprite = cereals[(int)bowl.RemoveCereals()-1];
                        srCereals.gameObject.SetActive(true);
                    }
                }
            }
            else if(coll.tag == "MouthPlaceHolder"){
                sr.transform.localEulerAngles = new Vector3(0,0,-45);
                ClearSpoon();
            }
            lastTimeActionDrag = Time.time;
        }
        private void HandleMouseDrag()
        {
            // Skipped within 0.01 seconds of an action drag, so the tilt stays while the overlap
            // continues.
            if(lastTimeActionDrag+0.01f > Time.time){
                return;
            }

            if(targetCollider != null){
                if(!targetCollider.bounds.Contains(transform.position)){
                    sr.transform.localEulerAngles = Vector3.zero;
                }
            }
        }
        private void HandleAction(Collider2D coll)
        {
            if(coll.tag == "GarbagePlaceHolder")
            {
                Invoke("ClearSpoon",0.3f);
            }
        }

        private void HandleWasAttached(PlaceHolder ph)
        {
            if (ph.tag == "LeftHandPlaceHolder") {
                if (ph.GetComponentInParent<Character> ().Type == CharacterType.Toddler) {
                    transform.localPosition = transform.localPosition + new Vector3(transform.localPosition.x, -0.1670001f,transform.localPosition.z);
                }
            } else if (ph.tag == "RightHandPlaceHolder") {
                if (ph.GetComponentInParent<Character> ().Type == CharacterType.Toddler) {
                    transform.localPosition = transform.localPosition + new Vector3(transform.localPosition.x, -0.1670001f,transform.localPosition.z);
                }
                // A right hand mirrors the spoon on x so that it faces the other way.
                transform.localScale = new Vector3 (-1, 1, 1);
            }
        }

        private void HandleMouseUp()
        {
            if(targetCollider != null){
                // Over garbage, the cereal is cleared after 0.3 seconds and the spoon stays held;
                // hand targets also keep it, and in any other case the spoon is levelled and
                // dropped.
                if(targetCollider.tag == "GarbagePlaceHolder"){
                    Invoke("ClearSpoon",0.3f);
                    return;
                }
                else if(targetCollider.tag == "LeftHandPlaceHolder" || targetCollider.tag == "RightHandPlaceHolder"){
                    return;
                }
            }

            sr.transform.localEulerAngles = Vector3.zero;
            pc.Drop(true,-9999);

        }
        public void ClearSpoon()
        {
            srCereals.gameObject.SetActive(false);
        }
    }
}
