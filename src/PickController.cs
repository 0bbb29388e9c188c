/*
 * Makes an object draggable by InputManager, which calls MouseDown, then MouseDrag every held
 * frame, then MouseUp. MouseDown lifts it into the S_DRAG layer, unparents it, records the grab
 * offset and disables placeholder colliders not named in targetTag. MouseDrag moves it inside the
 * camera rectangle and raycasts L_INTERACT for a target. MouseUp checks L_FREEZE to decide whether
 * it stays or falls, re-sorts it by depth, restores placeholders and attaches it to a matching
 * PlaceHolder. Trigger and collision callbacks then detect landing and play the drop sound once
 * per pickup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Zalmera
{
    [RequireComponent(typeof(Rigidbody2D))]
    [RequireComponent(typeof(BoxCollider2D))]
    public class PickController : MonoBehaviour, IPickable
    {
        public System.Action<Collider2D> OnAction;
        public System.Action<Collider2D> OnActionDrag;
        public System.Action OnMouseDown;
        public System.Action OnMouseUp;
        public System.Action OnMouseDrag;
        public System.Action<Collider2D> OnGround;
        public System.Action<Collision2D> OnHitGround;
        public System.Action OnReset;
        public System.Action<PlaceHolder> OnWasAttached;
        public System.Action<PlaceHolder> OnWasDetached;

        /// <summary>
        /// Bottom y of the polygon collider's world bounds, or -9999 without one; Drop uses the
        /// same -9999 as its no-target value.
        /// </summary>
        public float GetYPosAtBottom
        {
            get
            {
                if (PolyColliderObj != null)
                {
                    if (isCharacter)
                    {
                        Debug.DrawLine(transform.position, new Vector3(transform.position.x, PolyColliderObj.bounds.min.y, transform.position.z), Color.black, 1);
                    }

                    return PolyColliderObj.bounds.min.y;
                }

                return -9999;
            }
        }

        public float Width { get; set; }
        public float Height { get; set; }
        public SpriteRenderer[] SpritesObj { get; set; }
        public Rigidbody2D RigidbodyObj { get; set; }
        public PolygonCollider2D PolyColliderObj { get; set; }
        public BoxCollider2D BoxColliderObj { get; set; }
        /// <summary>
        /// Setting true makes the body kinematic and turns off the box collider and any polygon
        /// collider; MouseDown, MouseDrag, MouseUp and both landing callbacks return early while it
        /// is set.
        /// </summary>
        public bool Disabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                _isDisabled = value;
                RigidbodyObj.isKinematic = value;
                GetComponent<BoxCollider2D>().enabled = !value;

                if (GetComponent<PolygonCollider2D>() != null)
                {
                    GetComponent<PolygonCollider2D>().enabled = !value;
                }
            }
        }
        public bool DoNotScale { get; set; }

        public bool isCharacter;
        /// <summary>
        /// Upward lift in world units added to the drag position for non-character items, reached
        /// gradually in MouseDrag.
        /// </summary>
        public float pickupOffset = 1;
        public bool disableMove;
        public bool setOrderAtStart;
        /// <summary>
        /// Comma-separated tags; L_INTERACT targets carrying one fire OnActionDrag and OnAction and
        /// receive the item on release.
        /// </summary>
        public string targetTag;
        public SpriteRenderer MainSprite;
        public LayerMask interactLayers;
        public LayerMask ignoredColliders;
        public bool useZorder;
        public string PickupSoundName = "General Pickup Sound 1";
        public string DropSoundName = "Generic Item Drop Sound v2";


        private Vector2 boundsMin;
        private Vector2 boundsCenter;
        private Vector2 boundsMax;

        /// <summary>
        /// Sprite extents as offsets from the pivot: x right, y left, z top, w bottom; filled by
        /// CalculateSpritesBound.
        /// </summary>
        private Vector4 spritesBound;
        private RaycastHit2D floor;

        public float zOrder;
        private Vector3 clickOffset;
        private float fingerOffset;
        private int autoLayerOrder;

        private RaycastHit2D hitTarget;

        /// <summary>
        /// True while the item rests on L_FREEZE, so it sorts by its own screen height instead of
        /// by the surface below.
        /// </summary>
        private bool onFreezeLayer;

        /// <summary>
        /// Armed by MouseUp so OnTriggerStay2D reports one landing; cleared once the item is found
        /// at rest.
        /// </summary>
        private bool checkTrigger;

        private bool _isDisabled;

        private float delayTimeOffset;

        public Transform ParentObj;

        /// <summary>
        /// Limits the drop sound to one play between one MouseDown and the next.
        /// </summary>
        private bool oneTimeSound;

        /// <summary>
        /// Placeholders whose colliders MouseDown turned off; MouseUp re-enables exactly these.
        /// </summary>
        private List<PlaceHolder> disabledPlaceHolders;

        AudioController acDrop;

        private void Awake()
        {
            checkTrigger = false;

            RigidbodyObj = GetComponent<Rigidbody2D>();
            PolyColliderObj = GetComponent<PolygonCollider2D>();
            BoxColliderObj = GetComponent<BoxCollider2D>();
            SpritesObj = GetComponentsInChildren<SpriteRenderer>(true);

            // Starts kinematic so it does not fall until a release decides it should; gravityScale
            // 12 makes falls quick.
            RigidbodyObj.isKinematic = true;
            RigidbodyObj.fixedAngle = true;
            RigidbodyObj.gravityScale = 12;

            // Needs PolyColliderObj, assigned just above.
            IgnoredColliders();

            // Items placed at start count as resting, so they sort by screen height.
            if (setOrderAtStart)
            {
                onFreezeLayer = true;
                SetSpritesSortingOrders();
            }

            if (useZorder)
            {
                zOrder = transform.position.z;
            }
        }

        private void Start()
        {
            // The drop sound controller is created once here and replayed by the landing
            // callbacks.
            acDrop = SoundManager.Instance.Init(SoundManager.SoundType.Effect, DropSoundName, 1, false, null, false);
        }

        public void MouseDown()
        {
            // Refreshed each press so sprites added under the item since Awake are included.
            SpritesObj = GetComponentsInChildren<SpriteRenderer>(true);

            // Items inside a uniform placeholder cannot be picked; MouseDrag and MouseUp open with
            // the same check.
            if (transform.parent != null && (transform.parent.CompareTag("ToddlerUniformPlaceHolder") || transform.parent.CompareTag("NannyUniformPlaceHolder")))
            {
                return;
            }

            if (_isDisabled)
                return;

            oneTimeSound = false;

            // Picking from a PlaceHolder detaches first; the parent must also carry an IDetached
            // component.
            if (transform.parent != null && transform.parent.GetComponent<PlaceHolder>() != null)
            {
                transform.parent.GetComponent<IDetached>().Detached(transform);
            }

            if (!disableMove)
            {
                if (!isCharacter)
                {
                    foreach (var spRend in SpritesObj)
                    {
                        spRend.sortingLayerName = "S_DRAG";
                    }
                }

                fingerOffset = 0;
                delayTimeOffset = 0;

                // These grab-time extents drive the camera clamp in MoveBetweenBounds for the rest
                // of the drag.
                RecalculateBounds();

                RigidbodyObj.isKinematic = true;

                // Unparented so the drag moves it in world space, free of any placeholder
                // transform.
                transform.SetParent(null);

                if (isCharacter)
                {
                    transform.localScale = Vector3.one;
                }

                // Keeps the grab point under the pointer: item at (2, 1), pointer at (1.5, 0.5)
                // gives (0.5, 0.5), which MoveObject adds back each frame.
                clickOffset = transform.position - (Vector3)Utilities.MousePosition;

                // During the drag only placeholders whose tag is in targetTag keep enabled
                // colliders.
                NonTaggedContainers(true);
            }

            // The pickup sound plays even when disableMove blocks moving.
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, PickupSoundName, 1, false, false, true, 0, null, false);

            if (isCharacter && !DoNotScale)
            {
                StopCoroutine("YPickUpScale");
                StartCoroutine(YPickUpScale(true));
            }

            if (OnMouseDown != null)
                OnMouseDown();
        }

        public void MouseDrag()
        {
            if (transform.parent != null && (transform.parent.CompareTag("ToddlerUniformPlaceHolder") || transform.parent.CompareTag("NannyUniformPlaceHolder")))
            {
                return;
            }

            if (_isDisabled)
                return;

            // Any drag ends the resting state, so the next sort raycasts below the item unless
            // MouseUp finds L_FREEZE again.
            onFreezeLayer = false;

            if (!disableMove)
            {
                // delayTimeOffset rises 10 per second to 1, so the lift starts after about 0.1 s
                // of dragging; fingerOffset then grows 10 per second up to pickupOffset, reaching
                // the default 1 after another 0.1 s. Characters get no lift.
                delayTimeOffset = Mathf.Clamp(delayTimeOffset + Time.deltaTime * 10f, 0, 1);

                if (!isCharacter && delayTimeOffset == 1)
                {
                    fingerOffset = Mathf.Clamp(fingerOffset + Time.deltaTime * 10, 0, pickupOffset);
                }

                MoveObject(Utilities.MousePosition.x, Utilities.MousePosition.y);

                if (isCharacter)
                {
                    // Characters are re-sorted every frame, including sprites added while dragged.
                    ResetSpriteList();
                    SetSpritesSortingOrders();
                }

                // Ray from the item's own position, not the pointer; the last hit stays in
                // hitTarget for MouseUp.
                hitTarget = Utilities.Ray2DCustom(LayerMask.GetMask("L_INTERACT"), transform.position);

                if (hitTarget.collider != null && targetTag != null)
                {
                    if (OnActionDrag != null)
                    {
                        string[] strArray = Utilities.SplitStringComma(targetTag); //create array of strings (split comma)

                        // Fires once per matching entry, so a tag listed twice fires twice.
                        foreach (string s in strArray)
                        {
                            if (hitTarget.collider.CompareTag(s)) //check required tag
                            {
                                if (OnActionDrag != null)
                                {
                                    OnActionDrag(hitTarget.collider);
                                }
                            }
                        }
                    }
                }
            }

            if (OnMouseDrag != null)
                OnMouseDrag();

            // Notified every drag frame, also when disableMove is set.
            EventsManager.Instance.TriggerCurrentPickedObj(this);
        }

        public void MouseUp()
        {
            if (transform.parent != null && (transform.parent.CompareTag("ToddlerUniformPlaceHolder") || transform.parent.CompareTag("NannyUniformPlaceHolder")))
            {
                return;
            }

            if (_isDisabled)
                return;

            if (!disableMove)
            {
                // Probes the bottom center of the collider, the box where there is no polygon:
                // resting on L_FREEZE keeps it kinematic, otherwise it falls under gravity.
                Bounds bottom = PolyColliderObj != null ? PolyColliderObj.bounds : BoxColliderObj.bounds;
                Vector2 check = (Vector2)bottom.center - new Vector2(0, bottom.extents.y);
                Collider2D ground = Physics2D.OverlapPoint(check, LayerMask.GetMask("L_FREEZE"));

                // The Collider2D converts to true when something on L_FREEZE was found; zeroing
                // velocity makes a falling item start from rest.
                RigidbodyObj.isKinematic = ground;
                onFreezeLayer = ground;

                RigidbodyObj.velocity = Vector2.zero;

                // Runs after onFreezeLayer is set so the matching sorting branch is taken.
                SetSpritesSortingOrders();
                // Restores the colliders turned off in MouseDown, which created the list.
                NonTaggedContainers(false);

                // hitTarget is the last L_INTERACT hit from MouseDrag; for each targetTag entry it
                // carries, OnAction fires and a PlaceHolder on it receives this transform.
                if (hitTarget.collider != null && targetTag != string.Empty)
                {
                    PlaceHolder ph = hitTarget.transform.GetComponent<PlaceHolder>();

                    string[] strArray = Utilities.SplitStringComma(targetTag); //create array of strings (split comma)

                    foreach (string s in strArray)
                    {
                        if (hitTarget.collider.CompareTag(s)) //check required tag
                        {
                            if (OnAction != null)
                            {
                                OnAction(hitTarget.collider);
                            }

                            if (ph != null)
                            {
                                ph.Attached(this.transform);
                            }
                        }
                    }
                }

                // Arms OnTriggerStay2D to report the landing.
                checkTrigger = true;
            }


            if (isCharacter && !DoNotScale)
            {
                StopCoroutine("YPickUpScale");
                StartCoroutine(YPickUpScale(false));
            }

            if (OnMouseUp != null)
                OnMouseUp();

            // Saved after callbacks and attachment have run.
            if (GetComponent<SaveObject>() != null)
                GetComponent<SaveObject>().SetCoordinates();

            EventsManager.Instance.TriggerCurrentReleasedObj(this);
        }

        void OnTriggerStay2D(Collider2D coll)
        {
            if (_isDisabled || !checkTrigger)
                return;

            // Zero vertical speed counts as landed; a kinematic item resting on L_FREEZE already
            // has it, so it reports on its first overlap.
            if (RigidbodyObj.velocity.y == 0)
            {
                checkTrigger = false;

                if (!oneTimeSound)
                {
                    oneTimeSound = true;

                    if (acDrop != null && !acDrop.IsPlaying)
                    {
                        acDrop.Play();
                    }
                }

                if (OnGround != null)
                    OnGround(coll);
            }
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            if (_isDisabled)
                return;

            // Only objects tagged Collider count as ground; the sound shares oneTimeSound with the
            // trigger path, so one plays per pickup.
            if (coll.gameObject.tag == "Collider")
            {
                if (!oneTimeSound)
                {
                    oneTimeSound = true;

                    if (acDrop != null && !acDrop.IsPlaying)
                    {
                        acDrop.Play();
                    }
                }

                if (OnHitGround != null)
                    OnHitGround(coll);
            }
        }

        public void TriggerWasAttached(PlaceHolder ph)
        {
            if (OnWasAttached != null)
                OnWasAttached(ph);
        }

        public void TriggerWasDetached(PlaceHolder ph)
        {
            if (OnWasDetached != null)
                OnWasDetached(ph);
        }

        /// <summary>
        /// posY of -9999 means no target height and the normal sorting pass runs; any other value
        /// slides the item to posY and raises each sprite's sortingOrder by one instead.
        /// </summary>
        public void Drop(bool useGravity = true, float posY = -9999)
        {
            if (PolyColliderObj != null)
            {
                // The downward ray here only draws a debug line.
                boundsCenter = Vector3.Lerp(PolyColliderObj.bounds.min, PolyColliderObj.bounds.max, 0.5f);

                RaycastHit2D hit = Utilities.Ray2DCustomDown(interactLayers, boundsCenter);

                Debug.DrawLine(boundsCenter, hit.point, Color.yellow, 1);
            }

            // useGravity false keeps the body kinematic, so it stays where placed.
            RigidbodyObj.isKinematic = !useGravity;

            transform.SetParent(null);

            if (posY != -9999)
            {
                StartCoroutine(YMoveClothToBottom(posY));

                foreach (var spRend in GetComponentsInChildren<SpriteRenderer>(true))
                {
                    if (spRend.sprite != null)
                    {
                        spRend.sortingOrder++;
                    }
                }
            }
            else
            {
                SetSpritesSortingOrders();
            }

            if (PolyColliderObj != null)
            {
                PolyColliderObj.enabled = true;
            }

            if (OnReset != null)
                OnReset();
        }

        private IEnumerator YMoveClothToBottom(float to)
        {
            float counter = 0;
            float from = transform.position.y;
            while (counter < 1)
            {
                // Advances 8 per second, so the slide ends after about 0.125 s; x is kept and z
                // comes from zOrder when useZorder is set.
                counter = Mathf.Clamp(counter + Time.deltaTime * 8, 0, 1);
                transform.position = new Vector3(transform.position.x, Mathf.Lerp(from, to, counter), (useZorder ? zOrder : transform.position.z));
                yield return null;
            }
        }

        public void EnablePick()
        {
            // Only colliders on this object, not on children.
            foreach (var item in GetComponents<Collider2D>())
            {
                item.enabled = true;
            }
        }

        public void DisablePick()
        {
            // Made kinematic first so it does not start falling with no collider to stop it.
            RigidbodyObj.isKinematic = true;
            foreach (var item in GetComponents<Collider2D>())
            {
                item.enabled = false;
            }
        }

        public void SetSpritesSortingOrders()
        {
            foreach (var spRend in SpritesObj)
            {
                spRend.sortingLayerName = "S_PICK";
            }

            if (PolyColliderObj != null)
            {
                float bottomY = PolyColliderObj.bounds.min.y < PolyColliderObj.bounds.max.y ? PolyColliderObj.bounds.min.y : PolyColliderObj.bounds.max.y; //avoid wrong max min rotations

                // Bottom-left and bottom-right corners at the lowest y; without a polygon collider
                // the previous values are reused.
                boundsMin = new Vector2(PolyColliderObj.bounds.min.x, bottomY);
                boundsMax = new Vector2(PolyColliderObj.bounds.max.x, bottomY);
                boundsCenter = Vector2.Lerp(boundsMin, boundsMax, 0.5f);
            }

            if (onFreezeLayer)
            {
                // Lower on screen gives a higher order, drawn in front: viewport y 0.25 gives (1 -
                // 0.25) * 1000 = 750.
                autoLayerOrder = (int)((1 - Camera.main.WorldToViewportPoint(boundsCenter).y) * 1000);

                foreach (var spRend in SpritesObj)
                {
                    spRend.sortingOrder = autoLayerOrder;
                }

                Debug.DrawLine(transform.position, boundsCenter, Color.yellow, 1);
            }
            else
            {
                // Casts down from both bottom corners onto interactLayers; orders stay unchanged
                // unless both rays hit.
                RaycastHit2D hitMin = Utilities.Ray2DCustomDown(interactLayers, boundsMin);
                RaycastHit2D hitMax = Utilities.Ray2DCustomDown(interactLayers, boundsMax);

                if (hitMin.collider != null && hitMax.collider != null)
                {
                    OverriderSortOrder osoMin = hitMin.collider.GetComponent<OverriderSortOrder>();
                    OverriderSortOrder osoMax = hitMax.collider.GetComponent<OverriderSortOrder>();

                    // An OverriderSortOrder on the surface below wins, with the left corner's hit
                    // checked first.
                    if (osoMin != null || osoMax != null)
                    {
                        if (osoMin != null)
                        {
                            autoLayerOrder = osoMin.sortingOrder;
                        }
                        else if (osoMax != null)
                        {
                            autoLayerOrder = osoMax.sortingOrder;
                        }
                    }
                    else
                    {
                        int orderMin = (int)((1 - Camera.main.WorldToViewportPoint(hitMin.point).y) * 1000);
                        int orderMax = (int)((1 - Camera.main.WorldToViewportPoint(hitMax.point).y) * 1000);

                        // The smaller order belongs to the higher hit point: hits at viewport y
                        // 0.3 and 0.4 give 700 and 600, so 600 is used.
                        autoLayerOrder = orderMin < orderMax ? orderMin : orderMax;
                    }

                    foreach (var spRend in SpritesObj)
                    {
                        spRend.sortingOrder = autoLayerOrder;
                    }

                    Debug.DrawLine(boundsMin, hitMin.point, Color.yellow, 1);
                    Debug.DrawLine(boundsMax, hitMax.point, Color.yellow, 1);
                }
            }
        }

        public void RecalculateBounds()
        {
            if (isCharacter)
            {
                // Characters get all four extents scaled by 1.1, a 10% wider margin against the
                // camera edges.
                spritesBound = CalculateSpritesBound() * 1.1f;
            }
            else
            {
                spritesBound = CalculateSpritesBound();
            }
        }

        private Vector3 MoveBetweenBounds(float moveX, float moveY)
        {
            float minX = transform.position.x + spritesBound.x;
            float minY = transform.position.y + spritesBound.w;

            float maxX = transform.position.x + spritesBound.y;
            float maxY = transform.position.y + spritesBound.z;

            // Keeps the whole sprite area inside the camera rectangle: with edges at -5 and 5 and
            // x offsets -1 and 1, x stays in [-4, 4]. The returned z is 0; MoveObject supplies the
            // real z.
            Vector3 limit = new Vector3(
                Mathf.Clamp(moveX, Camera2D.Instance.TopLeft.x - spritesBound.y, Camera2D.Instance.TopRight.x - spritesBound.x),
                Mathf.Clamp(moveY, Camera2D.Instance.BottomLeft.y - spritesBound.w, Camera2D.Instance.TopLeft.y - spritesBound.z),
                0);

            return limit;
        }

        private void IgnoredColliders()
        {
            List<int> layers = new List<int>();
            List<Collider2D> activeLayerColliders = new List<Collider2D>();

            // Collects layers 8 to 31 set in ignoredColliders, skipping bits 0 to 7; Math.Log base
            // 2 turns the single-bit mask back into its index.
            for (int i = 8; i < 32; i++)
            {
                int layer = (1 << i);
                var masked = ignoredColliders.value & layer;

                if (masked == layer)
                {
                    layers.Add((int)Math.Log(layer, 2));
                }
            }

            foreach (var layer in layers)
            {
                // Only active Collider-tagged objects present when Awake runs are found, so
                // objects added later still collide.
                foreach (GameObject gob in GameObject.FindGameObjectsWithTag("Collider"))
                {
                    if (gob.gameObject.layer == layer && gob.gameObject.activeSelf)
                    {
                        activeLayerColliders.Add(gob.gameObject.GetComponent<Collider2D>());
                    }
                }
            }

            foreach (var col in activeLayerColliders)
            {
                // Only the polygon collider is paired for ignoring, not the box collider.
                Physics2D.IgnoreCollision(PolyColliderObj, col, true);
            }
        }

        private Vector4 CalculateSpritesBound()
        {
            //Use only 4 variables instead 4 vectors2 

            Vector4 currentBound = new Vector4(-99999, -99999, 99999, 99999);

            // Inactive children are included.
            foreach (var item in GetComponentsInChildren<SpriteRenderer>(true))
            {
                if (item.bounds.max.x > currentBound.x)
                {
                    currentBound = new Vector4(item.bounds.max.x, currentBound.y, currentBound.z, currentBound.w);
                }
                if (item.bounds.max.y > currentBound.y)
                {
                    currentBound = new Vector4(currentBound.x, item.bounds.max.y, currentBound.z, currentBound.w);
                }
                if (item.bounds.min.x < currentBound.z)
                {
                    currentBound = new Vector4(currentBound.x, currentBound.y, item.bounds.min.x, currentBound.w);
                }
                if (item.bounds.min.y < currentBound.w)
                {
                    currentBound = new Vector4(currentBound.x, currentBound.y, currentBound.z, item.bounds.min.y);
                }
            }

            float maxY_offset = currentBound.y - transform.position.y;
            float minY_offset = currentBound.w - transform.position.y;

            float maxX_offset = currentBound.x - transform.position.x;
            float minX_offset = currentBound.z - transform.position.x;

            // Sums of absolute offsets: pivot x 0 with sprites spanning -1 to 3 gives offsets 3
            // and -1 and Width 4.
            Width = Mathf.Abs(maxX_offset) + Mathf.Abs(minX_offset);
            Height = Mathf.Abs(minY_offset) + Mathf.Abs(maxY_offset);

            // Packed as right, left, top and bottom offsets, the layout MoveBetweenBounds reads.
            return new Vector4(maxX_offset, minX_offset, maxY_offset, minY_offset);
        }

        private void SetCollidersState(bool state)
        {
            if (BoxColliderObj != null)
            {
                BoxColliderObj.enabled = state;
            }

            if (PolyColliderObj != null)
            {
                PolyColliderObj.enabled = state;
            }
        }

        private void MoveObject(float moveX, float moveY)
        {
            moveX += clickOffset.x;
            // fingerOffset raises the item above the finger by up to pickupOffset.
            moveY += clickOffset.y + fingerOffset;

            Vector3 limit = MoveBetweenBounds(moveX, moveY);

            // z is pinned to zOrder when useZorder is set, otherwise left as is.
            transform.position = new Vector3(limit.x, limit.y, (useZorder ? zOrder : transform.position.z));
        }

        private void NonTaggedContainers(bool hide)
        {
            if (hide) //disable tags
            {
                // A fresh list each press; an enabled, active placeholder whose tag is not among
                // targetTag's entries has its collider turned off and is remembered.
                disabledPlaceHolders = new List<PlaceHolder>();

                foreach (var item in GameManager.Instance.allPlaceHolders)
                {
                    if (!Utilities.SplitStringToList(targetTag).Contains(item.tag) && (item.IsColliderEnable && item.IsActive))
                    {
                        disabledPlaceHolders.Add(item);
                        item.ColliderEnable = false;
                    }
                }
            }
            else  //enable tags
            {
                // Only remembered placeholders are turned back on, so ones already off before the
                // press stay off.
                foreach (var item in disabledPlaceHolders)
                {
                    item.ColliderEnable = true;
                }
            }
        }

        private IEnumerator YPickUpScale(bool state)
        {
            yield return null;
        }

        public void ResetSpriteList()
        {
            SpritesObj = GetComponentsInChildren<SpriteRenderer>(true);
        }
    }
}
