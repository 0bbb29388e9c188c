using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Keeps an object's place across restarts: it is recorded on release and put back at start.
    /// </summary>
    public class SaveObject : MonoBehaviour
    {
        public int ID;

        void Start()
        {
            SaveManager.Instance.Restore(this);
        }

        public void SetCoordinates()
        {
            SaveManager.Instance.Store(this);
        }
    }
}
