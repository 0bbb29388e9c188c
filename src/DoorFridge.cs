/*
 * Opens and closes a fridge door on each mouse release, playing the matching animation and sound.
 * Opening shows the door's children and enables the shelf colliders; closing hides them 0.05 s
 * later. Start hides them at once so the fridge begins closed.
 */
using UnityEngine;

namespace Zalmera
{
    public class DoorFridge : MonoBehaviour
    {
        public AudioClip[] clips;
        public Collider2D[] shelfColliders;
        PickController pc;
        bool isOpen;

        void Start() {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            DisableChilds();
        }

        private void HandleMouseUp()
        {
            if (!isOpen)
            {
                // Stops a pending hide from a close just before, which would otherwise hide the
                // contents of the reopened door.
                CancelInvoke("DisableChilds");
                foreach (Collider2D c in shelfColliders) {
                    c.enabled = true;
                }
                foreach (Transform child in this.transform){
                    child.gameObject.SetActive(true);
                }
                GetComponent<Animator>().Play("open");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect
                   , clips[0].name);
                // Only opening fires the fridge heart event.
                EventsManager.Instance.TriggerShowHeart(HeartType.Fridge);
                
            }
            else
            {
                Invoke("DisableChilds", .05f);
                GetComponent<Animator>().Play("close");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect
                   , clips[1].name);
            }
            isOpen = !isOpen;
        }

        private void DisableChilds() {
            foreach (Transform child in this.transform)
            {
                child.gameObject.SetActive(false);
            }
            foreach (Collider2D c in shelfColliders)
            {
                c.enabled = false;
            }
        }
    }
}
