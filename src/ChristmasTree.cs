/*
 * After one second, and then every three seconds, plays the "play" animation on two to four
 * randomly chosen child lights.
 */
using UnityEngine;

namespace Zalmera
{
    public class ChristmasTree : MonoBehaviour
    {
        Randomizer ran;

        void Awake()
        {
            ran = new Randomizer(0, transform.childCount - 1);

            InvokeRepeating("InvokeLight", 1, 3);
        }

        void InvokeLight()
        {
            int nr = Random.Range(2, 5);

            for (int i = 0; i < nr; i++)
            {

                // Refills the draw pool once it is used up, so the loop can keep drawing when more
                // lights are asked for than remain.
                if (ran.nrLeft == 0)
                {
                    ran.reset();
                }
                transform.GetChild(ran.getRandom()).GetComponent<Animator>().Play("play");
            }
        }
    }
}
