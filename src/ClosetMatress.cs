/*
 * Stores mattresses in the slots given by pivots. ArrangeMatress parents a mattress to the first
 * empty pivot, disables its picking and layers it by slot. A mouse press on this object pulls the
 * mattress out of the highest-index occupied pivot, places it at the mouse and re-enables its
 * picking.
 */
using UnityEngine;

namespace Zalmera
{
    public class ClosetMatress : MonoBehaviour
    {
        public Transform[] pivots;

        void OnMouseDown()
        {
            AtachToMouse();
        }

        private void AtachToMouse()
        {
            // Scanning from the last pivot down takes out the mattress in the highest slot first,
            // the reverse of the filling order.
            for (int i = pivots.Length - 1; i >= 0; i--)
            {
                if (pivots[i].childCount > 0)
                {
                    Matress matress = pivots[i].GetChild(0).GetComponent<Matress>();
                    matress.transform.parent = null;
                    matress.transform.position = new Vector3(InputManager.Instance.GetMousePosition.x, InputManager.Instance.GetMousePosition.y, matress.transform.position.z);
                    matress.pc.Disabled = false;
                    break;
                }
            }
        }

        public void ArrangeMatress(Matress matress)
        {
            for(int i = 0; i < pivots.Length; ++i)
            {
                if(pivots[i].childCount == 0)
                {
                    // Only x and y come from the pivot; the mattress keeps its own z.
                    matress.transform.position = new Vector3(pivots[i].position.x, pivots[i].position.y, matress.transform.position.z);
                    matress.transform.parent = pivots[i];
                    matress.pc.Disabled = true;
                    matress.pc.SpritesObj[0].sortingLayerName = "S_ACTIVE";
                    // Sorting order 1 + i draws higher slots over lower ones, e.g. slot 2 draws at
                    // order 3 above slot 0 at order 1.
                    matress.pc.SpritesObj[0].sortingOrder = 1 + i;
                    Collider2D[] colls = GetComponentsInChildren<Collider2D>();
                    foreach(Collider2D coll in colls)
                    {
                        coll.enabled = false;
                    }
                    break;
                }
            }
        }
    }
}
