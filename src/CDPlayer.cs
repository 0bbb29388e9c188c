/*
 * Toggles music on each mouse release and swaps the button sprite to match. The controller is
 * created once from the first clip, and each switch-on swaps in a randomly chosen clip before
 * playing.
 */
using UnityEngine;

namespace Zalmera
{
    public class CDPlayer : MonoBehaviour
    {
        #region Fields And Properties
        public AudioClip[] clips;
        public SpriteRenderer srBtn;
        public Sprite[] btnSprites;

        private PickController pc;
        private bool isOn;
        private AudioController ac;
        #endregion

        #region Start + Callbacks
        private void Start()
        {
            isOn = false;
            srBtn.sprite = btnSprites[0];
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Music, clips[0].name, 1f, true, transform, true);
        }

        private void HandleMouseUp()
        {
            if(isOn)
            {
                srBtn.sprite = btnSprites[0];
                ac.Stop();
            }
            else
            {
                // Integer Random.Range excludes its upper bound, so any index from 0 to
                // clips.Length - 1 can be chosen, e.g. 0, 1 or 2 for three clips.
                ac.SoundClip = clips[Random.Range(0, clips.Length)];
                ac.Play();
                srBtn.sprite = btnSprites[1];
            }
            isOn = !isOn;
        }
        #endregion
    }
}
