/*
 * Passes the character's pose on to the cloth held in phUniform. It listens to the PickController
 * on the same object. Dragging over an empty seat placeholder (horse, WC or potty) sets the cloth
 * to its sit state, and an empty mattress sets it to sleep. Once the character leaves the last
 * target's bounds, the cloth goes back to its stand state.
 */
using UnityEngine;
using System;

namespace Zalmera
{
    public class CharacterClothing : MonoBehaviour
    {

        public Transform phUniform;
        private PickController pc;
        // target collider - a colldier, which is under an object on mouse after drag
        private Collider2D targetCollider;
        // last time stamp of handleActionDrag
        private float lastTimeActionDrag;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseDrag += HandleMouseDrag;
        }


        void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            PlaceHolder ph = null;
            if (coll.GetComponent<PlaceHolder>() != null && ph == null)
            {
                ph = coll.GetComponent<PlaceHolder>();
            }
            // The seat tags share one branch, and the pose changes only while the target's
            // PlaceHolder reports IsEmpty.
            if (coll.tag == "HorsePlaceHolder" || coll.tag == "WCNannyPlaceHolder" || coll.tag == "WCToddlerPlaceHolder" || coll.tag == "PottyToddlerPlaceHolder")
            {
                if (ph.IsEmpty)
                    SitDown();
            }
            else if (coll.tag == "MatressPlaceHolder")
            {
                if (ph.IsEmpty)
                    Sleep();
            }

            lastTimeActionDrag = Time.time;
        }

        void HandleMouseDrag()
        {
            // A mouse-drag within 0.01 s of the last action drag returns early, so standing up
            // happens only after action drags stop arriving.
            if (lastTimeActionDrag + 0.01f > Time.time)
                return;

            if (targetCollider != null)
            {
                // targetCollider is not cleared here, so each later drag outside its bounds calls
                // StandUp again.
                if (targetCollider.bounds.Contains(transform.position) == false)
                {
                    StandUp();
                }
            }
        }

        /// <summary>
        /// set cloth state only to stand
        /// </summary>
        void StandUp()
        {
            // This only acts when phUniform has two or more children, and then only the first
            // Cloth found is updated.
            if (phUniform.childCount > 1)
            {
                phUniform.GetComponentInChildren<Cloth>().StandState();
            }
        }

        /// <summary>
        /// set cloth state only to sit
        /// </summary>
        void SitDown()
        {
            if (phUniform.childCount > 1)
            {
                phUniform.GetComponentInChildren<Cloth>().SitState();
            }
        }

        /// <summary>
        /// set cloth state only to sleep
        /// </summary>
        void Sleep()
        {
            if (phUniform.childCount > 1)
            {
                phUniform.GetComponentInChildren<Cloth>().SleepState();
            }
        }

    }
}
