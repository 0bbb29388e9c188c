/*
 * Gives pickables dropped onto this collider a fixed sorting order.
 */
using UnityEngine;

namespace Zalmera
{
    public class OverriderSortOrder : MonoBehaviour
    {
        public int sortingOrder = 0;     
    }

}
