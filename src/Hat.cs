/*
 * Stands a picked hat upright by clearing its rotation whenever PickController reports a mouse
 * press.
 */
namespace Zalmera
{
    using UnityEngine;

    public class Hat : MonoBehaviour
    {
        private PickController pc;
    
        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
        }

        private void HandleMouseDown()
        {
            transform.eulerAngles = Vector3.zero;
        }
    }
}
