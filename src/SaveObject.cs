using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Keeps an object's place across restarts: it is recorded on release, and again when a dropped
    /// object lands, and put back at start.
    /// </summary>
    public class SaveObject : MonoBehaviour
    {
        public int ID;

        void Start()
        {
            SaveManager.Instance.Restore(this);
            GetComponent<PickController>().OnHitGround += HandleHitGround;
        }

        void HandleHitGround(Collision2D coll)
        {
            SetCoordinates();
        }

        public void SetCoordinates()
        {
            SaveManager.Instance.Store(this);
        }
    }
}
