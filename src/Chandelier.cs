/*
 * Toggles a light on mouse release, playing clips[2] when switching on and clips[0] when switching
 * off, then passes the new state and lightValue to the Shadow.
 */
using UnityEngine;

namespace Zalmera
{
    public class Chandelier : MonoBehaviour
    {
        #region Fields And Properties
        public AudioClip[] clips;
        public Shadow shadow;
        public float lightValue;

        private PickController pc;
        private bool isOn;
        #endregion

        #region Start + Callbacks
        private void Start()
        {
            isOn = false;
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            if(!isOn)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, clips[2].name);
            }
            else
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, clips[0].name);
            }
            isOn = !isOn;
            // Runs after the flip, so Shadow receives the new on/off state.
            shadow.Light(isOn, lightValue);
        }
        #endregion
    }
}
