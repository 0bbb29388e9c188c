/*
 * Each Blink call flips IsOn and moves the sprite between full and half opacity. StopBlinking sets
 * half opacity without changing IsOn, so the next Blink can leave it at half opacity.
 */
using UnityEngine;

namespace Zalmera
{
    public class LEDsLight : MonoBehaviour
    {
        public SpriteRenderer sr;
        public bool IsOn;

        public void StopBlinking()
        {
            sr.color = new Color(1, 1, 1, 0.5f);
        }

        public void Blink()
        {
            if (!IsOn)
            {
                sr.color = new Color(1, 1, 1, 1);
            }
            else
            {
                sr.color = new Color(1, 1, 1, 0.5f);
            }
            IsOn = !IsOn;
        }
    }
}
