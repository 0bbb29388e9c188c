/*
 * Holds a tint colour that BubblesMachine reads from objects placed under its holder.
 */
using UnityEngine;

namespace Zalmera
{
    public class BubblesColor : MonoBehaviour
    {
        public Color color;
    }
}
