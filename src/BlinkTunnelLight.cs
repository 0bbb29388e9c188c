/*
 * Drives a warning light that swaps between two sprites every half second while a looping bell
 * sound plays, starting and stopping together through StartBlinking and StopBlinking.
 */
namespace Zalmera
{
    using UnityEngine;

    public class BlinkTunnelLight : MonoBehaviour
    {
        public Wagon locomotive;
        public Sprite[] sprites;
        public SpriteRenderer sr;
        public bool IsBlinking{ get; set; }

        private bool canBlink;

        private AudioController ac;

        private void Start()
        {
            // The looping bell controller is built once here, so StartBlinking and StopBlinking
            // must not run before Start.
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,"Train Bell Loop",1,true,transform,true);
        }

        private void Blink()
        {
            if(sr.sprite == sprites[0]){
                sr.sprite = sprites[1];
            }
            else{
                sr.sprite = sprites[0];
            }
        }
        public void StartBlinking()
        {
            IsBlinking = true;
            ac.Play();

            InvokeRepeating("Blink",0.5f,0.5f);
        }
        public void StopBlinking()
        {
            IsBlinking = false;
            ac.Stop();
            CancelInvoke("Blink");

            sr.sprite = sprites[0];
        }
    }
}
