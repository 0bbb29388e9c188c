using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Keeps an object's place across restarts: it is recorded on release, and again when a dropped
    /// object comes to rest, on the ground or on anything else, and put back at start.
    /// </summary>
    public class SaveObject : MonoBehaviour
    {
        public int ID;

        void Start()
        {
            SaveManager.Instance.Restore(this);
            GetComponent<PickController>().OnHitGround += HandleHitGround;
            GetComponent<PickController>().OnGround += HandleGround;
        }

        void HandleGround(Collider2D coll)
        {
            SetCoordinates();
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
