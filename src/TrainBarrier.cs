/*
 * Raises or lowers a train barrier by setting IsDown and swapping the PickController's main
 * sprite, using sprites[0] for down and sprites[1] for up.
 */
namespace Zalmera
{
    using UnityEngine;

    public class TrainBarrier : MonoBehaviour
    {
        public Wagon locomotive;

        public LayerMask pickLayer;

        public bool IsDown;

        public GameObject block;
        public Sprite[] sprites;

        private PickController pc;

        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {

        }

        public void Open()
        {
            IsDown = false;
            // pc is only set in Start, so Open and Close need Start to have run first.
            pc.MainSprite.sprite = sprites[1];

        }
        public void Close()
        {
            IsDown = true;
            pc.MainSprite.sprite = sprites[0];

        }
        
    }
}
