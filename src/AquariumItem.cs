using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Links a placed aquarium item to its save record.
    /// </summary>
    public class AquariumItem : MonoBehaviour
    {
        public SaveObject obj;

        /// <summary>
        /// Nothing sets it.
        /// </summary>
        public bool IsNew { get; set; }
    }
}
