using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// A prop that a bin can swallow. Unless it needs to be destroyed, Respawn brings it back home,
    /// under its PickController's ParentObj, full size, opaque and pickable, and announces it.
    /// Index is its slot in the ObjectsContainer that remakes it.
    /// </summary>
    public class ThrowableObject : MonoBehaviour
    {
        public int Index;
        public bool NeedToBeDestroyed;

        Vector3 homePosition;
        Vector3 homeScale;
        bool hasHome;

        void Start()
        {
            SetHome();
        }

        /// <summary>
        /// Home is where the object first stands: at its Start, or where a container put a new copy
        /// before respawning it.
        /// </summary>
        void SetHome()
        {
            if (hasHome)
                return;

            hasHome = true;
            homePosition = transform.position;
            homeScale = transform.localScale;
        }

        public void Respawn()
        {
            SetHome();

            PickController pc = GetComponent<PickController>();
            transform.SetParent(pc.ParentObj);
            transform.position = homePosition;
            transform.localScale = homeScale;

            foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>(true))
            {
                sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1f);
            }

            pc.EnablePick();
            pc.SetSpritesSortingOrders();

            EventsManager.Instance.TriggerRespawnThrowableObj(transform);
        }
    }
}
