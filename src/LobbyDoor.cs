/*
 * Toggles a door between its "open" and "close" Animator states on each mouse release, playing
 * clips[0] when opening and clips[1] when closing.
 */
namespace Zalmera
{
    using UnityEngine;

    public class LobbyDoor : MonoBehaviour
    {
        public AudioClip[] clips;
        private PickController pc;
        private bool isOpen;
    
        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            // isOpen starts false, so the first release always opens; an Animator on the same
            // object is required.
            if (!isOpen) {
                GetComponent<Animator>().Play("open");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, clips[0].name,1, false, false, true, 0);
            } else {
                GetComponent<Animator> ().Play ("close");
                SoundManager.Instance.Play (SoundManager.SoundType.Effect, clips[1].name, 1, false, false, true, 0);
            }
            isOpen = !isOpen;
        }
    }
}
