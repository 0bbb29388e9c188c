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
        /// This is not written anywhere shown here.
        /// </summary>
        public bool IsNew { get; set; }
    }
}
