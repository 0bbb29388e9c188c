/*
 * Shows the sliced cake image, sprites[1], when a cake spoon calls Slice.
 */
using UnityEngine;

namespace Zalmera
{
    public class Cake : MonoBehaviour
    {
        public SpriteRenderer sr;
        public Sprite[] sprites;
        
        public void Slice(){
            sr.sprite = sprites[1];
        }
    }
}
