using UnityEngine;
using System.Collections.Generic;
using System;

namespace Zalmera
{
    /// <summary>
    /// Character class
    /// This class is handling all stuff with character
    /// - Listeners
    /// - Atachements
    /// - Moving
    /// - Detaching etc
    /// Features: objects in placeholders, switch of sprites, swing action, etc...
    /// </summary>
    public class Character : MonoBehaviour
    {
        // camera enter visibility for character
        public Action<bool> OnVisibility;

        public Action<AttachedObjType, string> OnAttached;

        public Action<AttachedObjType, string> OnDetached;
        /// <summary>
        /// Type of character
        /// MALE/Female/Potty etc..
        /// </summary>
        public CharacterType Type;
        /// <summary>
        /// Body of character (renderer)
        /// </summary>
        public SpriteRenderer srBody;
        /// <summary>
        /// Placeholder for littles/diapers or something
        /// </summary>
        public Transform phUniform;
        /// <summary>
        /// Placeholder for mask/hat
        /// </summary>
        public Transform phMask;
        /// <summary>
        /// Placeholder for mask/hat
        /// </summary>
        public Transform phHat;
        /// <summary>
        /// Placeholder for left hand - handling objects
        /// </summary>
        public Transform phLeftHand;
        /// <summary>
        /// Placeholder for right hand - handling objects
        /// </summary>
        public Transform phRightHand;
        /// <summary>
        /// Placeholder for mouth - eating objetcs
        /// </summary>
        public Transform phMouth;

        public Transform phBlanket;
        /// <summary>
        /// Settings of character when standing up
        /// </summary>
        public CharacterPositions StandUpPosition;
        /// <summary>
        /// Settings of character when sitting down
        /// </summary>
        public CharacterPositions SitDownPosition;
        /// <summary>
        /// Settings of character when sleeping on matress
        /// </summary>
        public CharacterPositions SleepPosition;

        // pickcontroller object for this character
        private PickController pc;
        // correct object under character for actualization
        // detaching etc..
        private Collider2D targetCollider;
        // last time for action drag handling
        private float lastTimeActionDrag;
        /// <summary>
        /// Cached in Start so InvokeSleeping can toggle them without a lookup on every mouse up.
        /// </summary>
        private Collider2D phHatColl, phUniformColl, phMaskColl, phBlanketColl, phMouthColl;

        /// <summary>
        /// Reset on every mouse down but never read.
        /// </summary>
        private bool oneTimeSound;

        /// <summary>
        /// Navigator timer: zero means no timer is running; otherwise it holds the time when the
        /// scene change fires.
        /// </summary>
        private float delay = 0;

        private AudioController ac;
        private bool isSleeping = false;

        /// <summary>
        /// Colliders of held props that AttachToMouse disabled; InvokeSleeping enables them again
        /// and empties the list.
        /// </summary>
        public List<BoxCollider2D> listBC2D;
        /// <summary>
        /// Colliders switched off by disableCharacterAndChildren(true), kept so that the false call
        /// enables exactly these and no others.
        /// </summary>
        public List<Collider2D> childColliders;

        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Start()
        {
            // set pick controller
            pc = GetComponent<PickController>();
            // set listeners
            pc.OnMouseDown += HandleMouseDown;
            // The PickController events are subscribed once in Start, so each handler runs once
            // per event for the life of this object.
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnWasAttached += HandleWasAttached;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnAction += HandleActionMouseUp;
            // set colliders
            phHatColl = phHat.GetComponent<Collider2D>();
            phUniformColl = phUniform.GetComponent<Collider2D>();
            phMaskColl = phMask.GetComponent<Collider2D>();
            phBlanketColl = phBlanket.GetComponent<Collider2D>();
            phMouthColl = phMouth.GetComponent<Collider2D>();
            // set wasattached and wasdetached action to clothes/masks/hats placeholders
            phUniform.GetComponent<PlaceHolder> ().OnWasAttached += HandleWasAttached;
            phUniform.GetComponent<PlaceHolder> ().OnWasDetached += HandleWasDetached;
            phMask.GetComponent<PlaceHolder> ().OnWasAttached += HandleWasAttached;
            phMask.GetComponent<PlaceHolder> ().OnWasDetached += HandleWasDetached;
            phHat.GetComponent<PlaceHolder> ().OnWasAttached += HandleWasAttached;
            phHat.GetComponent<PlaceHolder> ().OnWasDetached += HandleWasDetached;
            // Starts the Navigator timer at zero, meaning it is not running.
            delay = 0;
        }

        /// <summary>
        /// this method is called when something is attached to placeholders under character
        /// notify listeners about attached object
        /// remove another objects, which are in the same placeholder
        /// </summary>
        /// <param name="obj"></param>
        void HandleWasAttached(Transform obj)
        {
            AttachedObjType type = AttachedObjType.None;
            // The slot type comes from the tag of the placeholder the object now sits in, so a tag
            // that matches none of the three gives None.
            if (obj.parent.tag.Contains("Uniform"))
            {
                type = AttachedObjType.Cloth;
            }
            else if (obj.parent.tag.Contains("Mask"))
            {
                type = AttachedObjType.Mask;
            }
            else if (obj.parent.tag.Contains("Hat"))
            {
                type = AttachedObjType.Hat;
            }

            if (OnAttached != null)
            OnAttached(type, obj.GetComponentInChildren<SpriteRenderer>().sprite.name);
            // A placeholder holds one item: every other PickController under it is detached, its
            // box collider is enabled again and it drops to the character's feet.
            PickController[] pcs = obj.parent.GetComponentsInChildren<PickController>();
            foreach (var item in pcs)
            {
                if (obj.GetComponent<PickController>() != item)
                {
                    obj.parent.GetComponent<IDetached>().Detached(item.transform);
                    item.BoxColliderObj.enabled = true;

                    // Drop(false, ...) is given the character's bottom Y, so replaced clothes land
                    // at floor level under the character.
                    item.Drop(false, pc.GetYPosAtBottom);
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Clothes Drop " + UnityEngine.Random.Range(1,3));
                }
            }
        }

        void HandleWasDetached(Transform obj)
        {
            AttachedObjType type = AttachedObjType.None;
            if (obj.parent.tag.Contains("Uniform"))
            {
                type = AttachedObjType.Cloth;
            }
            else if (obj.parent.tag.Contains("Mask"))
            {
                type = AttachedObjType.Mask;
            }
            else if (obj.parent.tag.Contains("Hat"))
            {
                type = AttachedObjType.Hat;
            }

            if (OnDetached != null)
            OnDetached(type, obj.GetComponentInChildren<SpriteRenderer>().sprite.name);
        }

        /// <summary>
        /// handler of mousedown - remove blanket from character and cancel fart
        /// </summary>
        void HandleMouseDown()
        {
            oneTimeSound = false;
            // childCount above 1 means the blanket placeholder holds something besides its single
            // own child, so a blanket is on the character.
            if (phBlanket.childCount > 1)
            {
                foreach (var item in phBlanket.GetComponentsInChildren<PickController>())
                {
                    item.Drop(true);
                    // The blanket is unparented before its sorting orders are reset, so it stops
                    // following the character.
                    item.transform.parent = null;
                    // Z is forced to 0 so the freed blanket sits on the scene plane rather than at
                    // the character's depth.
                    item.transform.position = new Vector3(item.transform.position.x, item.transform.position.y, 0);
                    item.SetSpritesSortingOrders();
                    item.GetComponent<Blanket>().HandleReset();
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Clothes Drop " + UnityEngine.Random.Range(1,3));

                }
            }
            // cancel fart play
            CancelInvoke("Fart");
        }

        /// <summary>
        /// Handler method for dragging over targets
        /// trigger sit/sleep poses, car moving, scene navigation or tilt on nanny's hands
        /// </summary>
        void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            PlaceHolder ph = null;
            // This handler reads ph without a null check for mattress, car and WC tags, so those
            // colliders must carry a PlaceHolder.
            if (coll.GetComponent<PlaceHolder>() != null && ph == null)
            {
                ph = coll.GetComponent<PlaceHolder>();
            }
            if (coll.tag == "HorsePlaceHolder" || coll.tag == "PottyToddlerPlaceHolder")
            {
                SitDown();
            }
            else if (coll.tag == "MatressPlaceHolder")
            {
                if (ph.IsEmpty)
                {
                    // Held items are dropped only on the first frame over an empty mattress,
                    // because Sleep sets isSleeping and later frames skip this block.
                    if (isSleeping == false)
                    {
                        foreach (var item in phLeftHand.GetComponentsInChildren<PickController>())
                        {
                            item.Drop(true);
                        }

                        foreach (var item in phRightHand.GetComponentsInChildren<PickController>())
                        {
                            item.Drop(true);
                        }
                    }
                    Sleep();
                }
            }
            else if (coll.tag == "CarPlaceHolder")
            {
                if (ph.IsEmpty)
                {
                    SitDown();
                }
            }
            else if (coll.tag == "CarDirectionPlaceHolder")
            {
                ShopCar scar = coll.transform.parent.GetComponent<ShopCar>();
                // The car moves only while the character's point 2.7 units below its pivot is
                // above the car's middle height, so the character has to be on top of the car.
                if (transform.TransformPoint(new Vector3(0, -2.7f, 0)).y > scar.transform.TransformPoint(new Vector3(0, -scar.Height / 2f, 0)).y)
                {
                    // The push direction depends on which side of the car the character is on:
                    // left of it moves Forward, right of it moves Backward.
                    if (transform.position.x < coll.transform.parent.position.x)
                    {
                        scar.Move(MovingDirection.Forward, transform);
                    }
                    else
                    {
                        scar.Move(MovingDirection.Backward, transform);
                    }
                }
            }
            else if (coll.tag == "WCNannyPlaceHolder" || coll.tag == "WCToddlerPlaceHolder")
            {
                if (ph.IsEmpty)
                {
                    SitDown();
                }
            }
            else if (coll.tag == "Navigator")
            {
                // The first frame over a Navigator starts a one-second timer; HandleMouseDrag
                // clears it once the character leaves, so the scene changes only after a steady
                // hover.
                if (delay == 0)
                {
                    delay = Time.time + 1;
                }
                if (Time.time > delay)
                {
                    coll.transform.parent.GetComponent<ButtonGoToScene>().GoToNextScene();
                }
            }
            else if (Type == CharacterType.Toddler && coll.transform.parent.CompareTag("Nanny") && coll.GetComponent<PlaceHolder>() != null)
            {
                // Over an empty hand placeholder of a nanny, a toddler leans 15 degrees toward
                // that side as a preview of the pose applied on attach.
                if (coll.GetComponent<PlaceHolder> ().IsEmpty)
                {
                    if (coll.CompareTag("LeftHandPlaceHolder"))
                    {
                        transform.localEulerAngles = new Vector3(0, 0, -15);
                    }
                    else if (coll.tag == "RightHandPlaceHolder")
                    {
                        transform.localEulerAngles = new Vector3(0, 0, 15);
                    }
                }
            }

            // HandleMouseDrag reads this stamp and skips its stand-up check for 0.01 s after a
            // target was hit.
            lastTimeActionDrag = Time.time;
        }

        /// <summary>
        /// Handler of dragging method,
        /// handle stand up pose when character leaves target collider
        /// </summary>
        void HandleMouseDrag()
        {
            // Action drag and mouse drag both fire while dragging; this window stops the stand-up
            // check from undoing a pose set on the same frame.
            if (lastTimeActionDrag + 0.01f > Time.time)
                return;

            pc.RecalculateBounds();
            if (targetCollider != null)
            {
                // Standing up waits until the character's pivot leaves the last target's bounds,
                // not just its collider contact.
                if (targetCollider.bounds.Contains(transform.position) == false)
                {
                    StandUp();
                    if (targetCollider.transform.parent != null && targetCollider.GetComponentInParent<IClickable>() != null)
                    {
                        // The object that owns the target placeholder gets MouseDown when the
                        // character leaves it, and HandleWasAttached sends the matching MouseUp.
                        targetCollider.GetComponentInParent<IClickable>().MouseDown();
                    }
                    targetCollider = null;
                }
            }

            delay = 0;
        }

        void HandleActionMouseUp(Collider2D coll)
        {
            if (coll.tag == "WCNannyPlaceHolder")
            {
                // Once dropped on the nanny WC, the PickController is told not to scale the
                // character.
                pc.DoNotScale = true;
            }
        }
        /// <summary>
        /// handler for attaching character to a placeholder - matress/swing/wc/car/nanny's hands etc..
        /// trigger on sounds, animations and posing
        /// </summary>
        void HandleWasAttached(PlaceHolder ph)
        {
            // controller on collider which was as target of basic object
            Collider2D coll = ph.GetComponent<Collider2D>();
            if (coll.transform.parent != null && coll.GetComponentInParent<IClickable>() != null)
            {
                coll.GetComponentInParent<IClickable>().MouseUp();
            }

            // check for matress tag and trigger animations, sounds, posing
            if (coll.tag == "MatressPlaceHolder")
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Baby Sleep " + UnityEngine.Random.Range(1,4));
                Sleep();
            }
            else if (coll.tag == "SwingPlaceHolder")
            {
                coll.transform.parent.GetComponent<Swing>().PlayAnim();
            }
            else if (coll.tag == "WCNannyPlaceHolder" || coll.tag == "WCToddlerPlaceHolder" || coll.tag == "PottyToddlerPlaceHolder")
            {
                CancelInvoke("Fart");
                // CancelInvoke comes first so that repeated attaches leave only one pending Fart,
                // 1.5 s later.
                Invoke("Fart", 1.5f);
                if (Type == CharacterType.MALE)
                {
                    // Only CharacterType.MALE is shrunk on toilets; StandUp restores a scale of 1.
                    transform.localScale = Vector3.one * 0.89f;
                }
            }
            else if (coll.tag == "CarDirectionPlaceHolder")
            {
                // On the car direction placeholder the character is unparented, so it does not
                // stay a child of the car.
                transform.SetParent(null);
            }

            // check for toddler character with nanny parent and position on arms
            if (Type == CharacterType.Toddler && coll.transform.parent.CompareTag("Nanny"))
            {

                // On a nanny's hand a toddler is raised 0.3 local units and tilted 15 degrees,
                // with the sign matching the side.
                if (coll.CompareTag("LeftHandPlaceHolder"))
                {
                    // set him up for position on nannys hand
                    transform.localPosition += Vector3.up * 0.3f;
                    transform.localEulerAngles = new Vector3(0, 0, -15);
                }
                else if (coll.tag == "RightHandPlaceHolder")
                {
                    // set him up for position on nannys hand
                    transform.localPosition += Vector3.up * 0.3f;
                    transform.localEulerAngles = new Vector3(0, 0, 15);
                }
            }
        }

        /// <summary>
        /// handling mouse up - toggle block/blanket colliders after a short delay
        /// </summary>

        void HandleMouseUp()
        {
            // The collider swap is delayed 0.1 s, presumably so it runs after this mouse up has
            // been handled by the pick and attach logic.
            Invoke("InvokeSleeping", 0.1f);
        }

        /// <summary>
        /// StandUp is the only pose that resets scale and rotation, undoing the toilet shrink, the
        /// Sleep 90 degree turn and the hand tilt.
        /// </summary>
        void StandUp()
        {
            isSleeping = false;
            transform.localScale = Vector3.one;
            srBody.sprite = StandUpPosition.body;
            transform.eulerAngles = Vector3.zero;
            phUniform.localPosition = new Vector3(StandUpPosition.uniformPos.x, StandUpPosition.uniformPos.y, phUniform.localPosition.z);
            phMask.localPosition = new Vector3(StandUpPosition.maskPos.x, StandUpPosition.maskPos.y, phMask.localPosition.z);
            phHat.localPosition = new Vector3(StandUpPosition.hatPos.x, StandUpPosition.hatPos.y, phHat.localPosition.z);
            // The hand placeholders take Z from the mask and hat placeholders, not from their own
            // positions.
            phLeftHand.localPosition = new Vector3(StandUpPosition.leftHandPos.x, StandUpPosition.leftHandPos.y, phMask.localPosition.z);
            phRightHand.localPosition = new Vector3(StandUpPosition.rightHandPos.x, StandUpPosition.rightHandPos.y, phHat.localPosition.z);
            phMouth.localPosition = new Vector3(StandUpPosition.mouthPos.x, StandUpPosition.mouthPos.y, phMouth.localPosition.z);

        }

        /// <summary>
        /// SitDown leaves rotation and scale alone, so a toilet shrink or hand tilt stays until
        /// StandUp.
        /// </summary>
        void SitDown()
        {
            isSleeping = false;
            srBody.sprite = SitDownPosition.body;
            phUniform.localPosition = new Vector3(SitDownPosition.uniformPos.x, SitDownPosition.uniformPos.y, phUniform.localPosition.z);
            phMask.localPosition = new Vector3(SitDownPosition.maskPos.x, SitDownPosition.maskPos.y, phMask.localPosition.z);
            phHat.localPosition = new Vector3(SitDownPosition.hatPos.x, SitDownPosition.hatPos.y, phHat.localPosition.z);
            phLeftHand.localPosition = new Vector3(SitDownPosition.leftHandPos.x, SitDownPosition.leftHandPos.y, phMask.localPosition.z);
            phRightHand.localPosition = new Vector3(SitDownPosition.rightHandPos.x, SitDownPosition.rightHandPos.y, phHat.localPosition.z);
            phMouth.localPosition = new Vector3(SitDownPosition.mouthPos.x, SitDownPosition.mouthPos.y, phMouth.localPosition.z);
        }

        void Sleep()
        {
            isSleeping = true;
            srBody.sprite = SleepPosition.body;
            // Sleep turns the whole character 90 degrees around Z to lie on the mattress.
            transform.eulerAngles = Vector3.forward * 90;
            phUniform.localPosition = new Vector3(SleepPosition.uniformPos.x, SleepPosition.uniformPos.y, phUniform.localPosition.z);
            phMask.localPosition = new Vector3(SleepPosition.maskPos.x, SleepPosition.maskPos.y, phMask.localPosition.z);
            phHat.localPosition = new Vector3(SleepPosition.hatPos.x, SleepPosition.hatPos.y, phHat.localPosition.z);
            phLeftHand.localPosition = new Vector3(SleepPosition.leftHandPos.x, SleepPosition.leftHandPos.y, phMask.localPosition.z);
            phRightHand.localPosition = new Vector3(SleepPosition.rightHandPos.x, SleepPosition.rightHandPos.y, phHat.localPosition.z);
            phMouth.localPosition = new Vector3(SleepPosition.mouthPos.x, SleepPosition.mouthPos.y, phMouth.localPosition.z);
        }

        /// <summary>
        /// invoke visibility of character
        /// </summary>
        void OnBecameVisible()
        {
            if (OnVisibility != null)
                OnVisibility(true);
        }

        /// <summary>
        /// invoke visibility of character
        /// </summary>
        void OnBecameInvisible()
        {
            if (OnVisibility != null)
                OnVisibility(false);
        }

        /// <summary>
        /// call fart sounds for toddler
        /// </summary>
        void Fart()
        {
            // The fart name picks a number from 1 to 3, because the int Random.Range excludes its
            // upper bound of 4.
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Fart - " + UnityEngine.Random.Range(1, 4), 1, false, false, true, 0, transform, true);

        }

        /// <summary>
        /// switch block and blanket coliders on/off in dependecy if character is sleeping
        /// </summary>
        void InvokeSleeping()
        {
            // A sleeping character only accepts the blanket; when it is awake only the clothing,
            // hat, mask and mouth slots take drops, and the hands are turned off entirely.
            phBlanketColl.enabled = isSleeping;
            phUniformColl.enabled = !isSleeping;
            phHatColl.enabled = !isSleeping;
            phMaskColl.enabled = !isSleeping;
            phMouthColl.enabled = !isSleeping;

            phLeftHand.gameObject.SetActive(!isSleeping);
            phRightHand.gameObject.SetActive(!isSleeping);

            // A new list is made instead of clearing the old one, so the next AttachToMouse call
            // sees it empty and stores the colliders again.
            if (listBC2D.Count > 0)
            {
                foreach (var item in listBC2D)
                {
                    item.enabled = true;
                }
                listBC2D = new List<BoxCollider2D>();
            }
        }

        void InvokeScaleItDown()
        {
            transform.localScale = Vector3.one * 0.85f;
        }

        /// <summary>
        /// When you drop props of cloth, you can attache another and boxColliders of old props has to be diable, but 
        /// we need fill a data and then enabled again
        /// </summary>
        public void AttachToMouse(Vector3 pos)
        {

            // Colliders are only stored when the list is empty; this stops a second call before
            // InvokeSleeping from replacing the list and losing the colliders already disabled.
            if (listBC2D.Count == 0)
            {
                var holders = new Transform[]{ phHat, phLeftHand, phMask, phMouth, phRightHand };
                listBC2D = new List<BoxCollider2D>();

                foreach (var holder in holders)
                {
                    foreach (var item in holder.GetComponentsInChildren<PickController>())
                    {
                        BoxCollider2D bc2d = item.gameObject.GetComponent<BoxCollider2D>();
                        if (bc2d != null && bc2d.enabled == true)
                        {
                            listBC2D.Add(bc2d);
                            bc2d.enabled = false;
                        }
                    }
                }
            }

            // It goes through HandleMouseDown to take the blanket off and cancel the fart, then
            // stands the character up before moving it under the pointer.
            HandleMouseDown();
            StandUp();
            pc.SetSpritesSortingOrders();
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);

        }

        /// <summary>
        /// When you transaction props from shop character, you move character out of camera and stop rigidbody on it
        /// </summary>
        public void MoveItOut()
        {
            transform.position = new Vector3(0, -15, transform.position.z);
            // Setting the body kinematic keeps it from falling from the off-screen spot at y =
            // -15.
            GetComponent<Rigidbody2D>().isKinematic = true;
        }

        /// <summary>
        /// method disable child colliders
        /// </summary>
        /// <param name="value">If set to <c>true</c> value.</param>
        public void disableCharacterAndChildren(bool value)
        {

            if (value)
            {
                // Cleared only on true, so two true calls in a row lose the first set, because the
                // second call finds those colliders already disabled.
                childColliders.Clear();

                foreach (var item in GetComponentsInChildren<Collider2D>())
                {
                    if (item.enabled)
                    {
                        childColliders.Add(item);
                        item.enabled = false;
                        print(item.name);
                    }
                }
            }
            else
            {
                foreach (var item in childColliders)
                {
                    item.enabled = true;
                }
            }
        }
    }


}
