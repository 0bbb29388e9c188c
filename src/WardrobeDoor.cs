/*
 * Forwards each mouse release from the door's PickController to the linked Wardrobe, which opens
 * when closed and closes when open.
 */
using UnityEngine;

namespace Zalmera
{
    public class WardrobeDoor : MonoBehaviour
    {
        #region Fields And Properties
        public Wardrobe wardrobe;

        private PickController pc;
        #endregion

        #region Start + Callbacks
        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            wardrobe.OpenClose();
        }
        #endregion
    }
}
