/*
 * Fills phs in Awake with every PlaceHolder on this object and its children, replacing any list
 * set in the Inspector.
 */
using UnityEngine;

namespace Zalmera
{
    public class ParentPlaceHolders : MonoBehaviour
    {
        public PlaceHolder[] phs;

        void Awake()
        {
            phs = GetComponentsInChildren<PlaceHolder>();
        }
    }
}
