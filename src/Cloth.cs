using UnityEngine;
using System;

namespace Zalmera
{
    public class Cloth : MonoBehaviour
    {

        public enum ClothType
        {
            Others = 0,
            Female = 1,
            Male = 2
        }

        /// <summary>
        /// Type of CLoth
        /// </summary>
        public ClothType type;
        /// <summary>
        /// Tag which receive target GameObject
        /// </summary>
        public string Tag;
        /// <summary>
        /// Sprite for folded state - template can change this to sell/buy style, etc..
        /// </summary>
        public Sprite folded;
        /// <summary>
        /// Sprite for stend state - template can change this to sell/buy style, etc.. 
        /// </summary>
        public Sprite stand;
        /// <summary>
        /// Sprite for sit state - template can change this to sell/buy style, etc.. 
        /// </summary>
        public Sprite sit;
        /// <summary>
        /// Sprite for sleep state - template can change this to sell/buy style, etc.. 
        /// </summary>
        public Sprite sleep;
        /// <summary>
        /// Sprite for hang state - template can change this to sell/buy style, etc.. 
        /// </summary>
        public Sprite hang;
        /// <summary>
        /// Size and Offset of Box Collider for stand state
        /// </summary>
        public Vector2[] standBoxColl;
        /// <summary>
        /// Size and Offset of Box Collider for folded state
        /// </summary>
        public Vector2[] foldedBoxColl;
        /// <summary>
        /// Size and Offset of Box Collider for hang state
        /// </summary>
        public Vector2[] hangBoxColl;
        // pick controller of object
        private PickController pc;
        // pc2D reference
        private PolygonCollider2D pc2D;
        // bc2D reference
        private BoxCollider2D bc2D;
        // target object under objects pivot position
        private Collider2D targetCollider;
        // last time stamp of action drag
        private float lastTimeActionDrag;
        // flag for inicialization folded state of clothes - after mouseup and some action container
        private bool mayFall = false;
        // last mouse X position
        private float lastMousePosX = 0;
        // limit bar x positions
        private float[] limitsBar = { 67f, 69.5f };
        // flag for execute method only one for each drag
        private bool oneTime = false;
        // reference to character under position
        private Character character;
        /// <summary>
        /// Set when the scale for the wearer is applied; while it is true StandState keeps the
        /// position and does not reposition the cloth, and SitState clears it.
        /// </summary>
        bool firstUsed;
        bool canPutOnMale;

        /// <summary>
        /// set references, subscribe to pick controller events and set ordering for hanged clothes
        /// </summary>
        void Start()
        {
            // pc set
            pc = GetComponent<PickController>();
            pc2D = GetComponent<PolygonCollider2D>();
            bc2D = GetComponent<BoxCollider2D>();
            // subscribe to methods
            pc.OnMouseDown += HandleMouseDown;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
            pc.OnAction += HandleAction;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnReset += HandleReset;
            pc.OnWasAttached += HandleWasAttached;
            pc.OnWasDetached += HandleWasDetached;
            // set initial last mouse position
            lastMousePosX = transform.position.x;
            // A cloth that starts in the hang sprite is already on the rail, so it gets its rail
            // sorting order at once.
            if (pc.MainSprite.sprite == hang)
            {
                SetOrdering();
            }
        }
        /// <summary>
        /// enable attach props with specific position on bar
        /// </summary>
        /// <param name="pivot">Pivot.</param>
        void AtachToBar(Transform pivot)
        {
            // set pivots (cloth and his pivot in clothes) position in bar limits
            pivot.position = new Vector3(Mathf.Clamp(pivot.position.x + UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition).x - lastMousePosX, limitsBar[0], limitsBar[1]), pivot.position.y, pivot.position.z);
            transform.position = pivot.position;
            lastMousePosX = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }

        /// <summary>
        /// enable attach cloth order sorter in bar - when the mouse goes along the bar, the order is so fluently and similary
        /// </summary>
        void SetOrdering()
        {
            pc.MainSprite.sortingLayerName = "Default";
            // control sorting order on hang state
            pc.MainSprite.sortingOrder = Mathf.CeilToInt((lastMousePosX + 1 - limitsBar[0]) * 20) - 80;
        }

        /// <summary>
        /// handle for reset action - we call folded state
        /// </summary>
        void HandleReset()
        {
            // set initial state
            FoldedState();
        }

        /// <summary>
        /// Handler of mouse down
        /// trigger mayFall - if has not to hang on babywall - togle folded state
        /// set global scale
        /// set standup state
        /// </summary>
        void HandleMouseDown()
        {
            pc.DropSoundName = "Clothes Drop " + UnityEngine.Random.Range(1,3);
            // set flag for set initial state after mouse up
            mayFall = true;
            // set scale 
            transform.localScale = Vector3.one;
            // set state to stand
            StandState();
        }
        
        
        /// <summary>
        /// method handle action drag event on clothes
        /// </summary>
        void HandleActionDrag(Collider2D coll)
        {
            // set target for minimize evaluation
            targetCollider = coll;
            if (coll.tag == Tag)
            {
                if (coll.GetComponentInParent<Character>() != null)
                {
                    character = coll.GetComponentInParent<Character>();
                    if (type == ClothType.Male)
                    {
                        // Scale depends on the wearer: Male cloth is 0.93 on CharacterType.MALE
                        // and 1 on CharacterType.Male, and Female cloth is 1.05 on
                        // CharacterType.Male.
                        if (coll.GetComponentInParent<Character>().Type == CharacterType.MALE)
                        {
                            firstUsed = true;
                            transform.localScale = Vector3.one*0.93f;
                        }
                        else if (coll.GetComponentInParent<Character>().Type == CharacterType.Male)
                        {
                            transform.localScale = Vector3.one;
                        }

                    }
                    else if (type == ClothType.Female)
                    {
                        if (coll.GetComponentInParent<Character>().Type == CharacterType.Male)
                        {
                            firstUsed = true;
                            transform.localScale = Vector3.one*1.05f;
                        }
                    }
                    else
                    {
                        if (coll.GetComponentInParent<Character>().Type == CharacterType.MALE)
                        {
                            transform.localScale = Vector3.one;
                        }
                    }
                }
                StandState();
            }
            else if (coll.tag == "WardrobePlaceHolder")
            {
                // The wardrobe's first child is the hanger pivot that the cloth slides along.
                Transform pivot = coll.transform.GetChild(0);
                // if it is first movement, we set new position
                if (oneTime == false)
                {
                    oneTime = true;
                    // set initial position on hanger bar by mouse position
                    lastMousePosX = Mathf.Clamp(UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition).x, limitsBar[0], limitsBar[1]);
                    pivot.position = new Vector3(lastMousePosX, pivot.position.y, pivot.position.z);
                }
                HangState();
                AtachToBar(pivot);
            }
            // set new stamp time
            lastTimeActionDrag = Time.time;
        }


        /// <summary>
        /// Handle MouseDrag action - toggle stand - folded state during drag cloth on a scene
        /// </summary>
        void HandleMouseDrag()
        {
            // protection against infinite actions
            if (lastTimeActionDrag + 0.01f > Time.time)
                return;
            if (targetCollider != null)
            {
                if (targetCollider.bounds.Contains(transform.position) == false)
                {
                    StandState();
                }
            }
        }

        /// <summary>
        /// Handle action - disable collider if it is on target collider, block fall and set new style when it is on
        /// </summary>
        void HandleAction(Collider2D coll)
        {
            if (coll.tag == Tag)
            {
                // The box collider is turned off once the cloth lands on its matching slot.
                bc2D.enabled = false;
                mayFall = false;

            }
            else if (coll.tag == "WardrobePlaceHolder")
            {
                // block folded effect
                mayFall = false;
                // and block fall with gravity
                pc.RigidbodyObj.isKinematic = true;
                SetOrdering();
                // add to parent for follow a pivot
                transform.SetParent(coll.transform);
            }
        }

        /// <summary>
        /// handle mouse up
        /// </summary>
        void HandleMouseUp()
        {
            oneTime = false;
            // set folded action - cloth fall to floor - but clothes has not be in target collider
            if (mayFall)
            {
                // Folding changes the collider size, so the bounds are recalculated afterwards.
                FoldedState();
                pc.RecalculateBounds();
            }
        }
        /// <summary>
        /// handle attached action
        /// </summary>
        /// <param name="ph">Ph.</param>
        void HandleWasAttached(PlaceHolder ph)
        {
            if (character != null)
            {
                if (type == ClothType.Male && character.Type == CharacterType.MALE)
                {
                    transform.localPosition = new Vector3(0, 0.11f, -0.01f);
                }
                else if (type == ClothType.Female && character.Type == CharacterType.Male)
                {
                    transform.localPosition = new Vector3(0, -0.1f, -0.01f);
                }
            }
        }

        /// <summary>
        /// handle detached action
        /// </summary>
        /// <param name="ph">Ph.</param>
        void HandleWasDetached(PlaceHolder ph)
        {
            character = null;
        }
        /// <summary>
        /// set hang state on clothes
        /// </summary>
        public void HangState()
        {
            pc.MainSprite.sprite = hang;
            pc2D.enabled = false;
            // Each box array is read as [0] offset and [1] size, so it needs at least two entries.
            bc2D.offset = hangBoxColl[0];
            bc2D.size = hangBoxColl[1];
            pc.RecalculateBounds();

        }

        /// <summary>
        /// set folded state on clothes
        /// </summary>
        public void FoldedState()
        {
            pc.MainSprite.sprite = folded;
            pc2D.enabled = true;
            bc2D.offset = foldedBoxColl[0];
            bc2D.size = foldedBoxColl[1];
            pc.RecalculateBounds();
        }

        /// <summary>
        /// set stand state on clothes
        /// </summary>
        public void StandState()
        {
            pc.MainSprite.sprite = stand;
            // The wearer offset is applied only while firstUsed is false, which skips this on the
            // frame the scale was just set in HandleActionDrag.
            if (character != null && firstUsed == false)
            {
                if (type == ClothType.Male && character.Type == CharacterType.MALE)
                {
                    transform.localPosition = new Vector3(0, 0.11f, -0.01f);
                }
                else if (type == ClothType.Female && character.Type == CharacterType.Male)
                {
                    transform.localPosition = new Vector3(0, -0.1f, -0.01f);
                }
            }
            pc2D.enabled = false;
            bc2D.offset = standBoxColl[0];
            bc2D.size = standBoxColl[1];
            pc.RecalculateBounds();
        }

        public void SitState()
        {
            firstUsed = false;
            pc.MainSprite.sprite = sit;

            if (character != null)
            {

                if (type == ClothType.Male && character.Type == CharacterType.MALE)
                {
                    // Seated offsets for each cloth type and wearer pair that HandleWasAttached
                    // also positions.
                    transform.localPosition = new Vector3(-0.12f, 0.127f, -0.01f);
                }
                else if (type == ClothType.Female && character.Type == CharacterType.Male)
                {
                    transform.localPosition = new Vector3(0.13f, -0.1f, -0.01f);
                }

            }
            pc.RecalculateBounds();
        }

        public void SleepState()
        {
            // Sleep keeps the current colliders and position and changes only the sprite.
            pc.MainSprite.sprite = sleep;
            pc.RecalculateBounds();
        }
    }
}
