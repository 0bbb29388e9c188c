/*
 * A floor slot for a mattress, drawn as a white sprite whose alpha hints where a drop will land. A
 * slot with any child counts as occupied, so it ignores ShowAnim and refuses Attach. Attach
 * accepts a mattress within 1.5 units: it snaps and parents it, makes its body kinematic and sets
 * the slot's sorting order. ForceToAttach does the snap without the distance or occupancy checks
 * and without sorting.
 */
using UnityEngine;

namespace Zalmera
{
    public class SlotMatress : MonoBehaviour
    {
        public int sortingOrder;
        SpriteRenderer sr;
        bool stop;

        void Start()
        {
            sr = GetComponent<SpriteRenderer>();
        }

        public void Show()
        {
            sr.color = new Color(1, 1, 1, 0.3f);
        }

        public void Hide()
        {
            sr.color = new Color(1, 1, 1, 0f);
        }

        public void ShowAnim(Matress matress)
        {
            if (transform.childCount > 0) return;

            float alpha = sr.color.a;
            if ((matress.transform.position - transform.position).magnitude < 1.5f)
            {
                // Each call raises alpha by twice the frame time, about 0.033 at 60 fps. The cap
                // is 0.7 when a mattress is near and 0.3 otherwise, so moving away drops a
                // brighter slot straight to 0.3.
                alpha = Mathf.Clamp(alpha + Time.deltaTime * 2, 0, 0.7f);
                sr.color = new Color(1, 1, 1, alpha);
            }
            else
            {

                alpha = Mathf.Clamp(alpha + Time.deltaTime * 2, 0, 0.3f);
                sr.color = new Color(1, 1, 1, alpha);
            }

        }

        public void HideAnim()
        {
            float alpha = sr.color.a;
            // Caps at 0.3 before lowering, so any alpha above that drops at once.
            alpha = Mathf.Clamp(alpha - Time.deltaTime * 2, 0, 0.3f);
            sr.color = new Color(1, 1, 1, alpha);
        }

        public bool Attach(Matress matress)
        {
            if (transform.childCount > 0) return false;

            if ((matress.transform.position - transform.position).magnitude < 1.5f)
            {
                matress.pc.RigidbodyObj.isKinematic = true;
                matress.transform.position = transform.position;
                matress.transform.SetParent(transform);

                SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
                foreach (SpriteRenderer item in renderers)
                {
                    // The renderers include the slot's own sprite and every sprite of the attached
                    // mattress.
                    item.sortingOrder = sortingOrder;
                }
                return true;
            }
            return false;
        }

        public void ForceToAttach(Matress matress)
        {
            matress.pc.RigidbodyObj.isKinematic = true;
            matress.transform.position = transform.position;
            matress.transform.SetParent(transform);
        }
    }
}
