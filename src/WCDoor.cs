/*
 * Ties a stall door's state to the toilet: opening enables the toilet, holder and tissue spawner
 * colliders and plays the open sound, while closing disables them and plays the close sound.
 */
using UnityEngine;

namespace Zalmera
{
    public class WCDoor : MonoBehaviour
    {
        public BoxCollider2D WC;
        public BoxCollider2D WCHolder;
        public BoxCollider2D tissueSpawner;
        // Use this for initialization
        void Start()
        {
            GetComponent<Door>().OnChangeState += HandleChangeState;
        }

        private void HandleChangeState(bool state)
        {
            WC.enabled = state;
            WCHolder.enabled = state;
            tissueSpawner.enabled = state;

            if (state)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Toilet Stall Door Open");
            }
            else
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Toilet Stall Door Close");
            }

            // A character inside the toilet is disabled while the door is closed and enabled when
            // it opens.
            if (WC.GetComponentInChildren<Character>() != null)
            {
                WC.GetComponentInChildren<Character>().disableCharacterAndChildren(!state);
            }
        }
    }
}
