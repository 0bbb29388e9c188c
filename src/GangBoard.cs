/*
 * Every half second counts the Character components under this board. With exactly four it calls
 * Blink, which toggles, so the LED flips on or off at each check. Otherwise the LED is dimmed.
 */
using UnityEngine;

namespace Zalmera
{
    public class GangBoard : MonoBehaviour
    {
        public LEDsLight light;
        void Start()
        {
            InvokeRepeating("CheckInstruments", 0.5f, 0.5f);
        }

        void CheckInstruments()
        {
            if (GetComponentsInChildren<Character>().Length == 4)
            {
                light.Blink();
            }
            else
            {
                light.StopBlinking();
            }
        }
    }
}
