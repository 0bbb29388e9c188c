/*
 * Turns a sink tap on and off on each mouse release, growing a water sprite and looping a sound
 * while it runs. A tap opens or closes only while the tap in other is off, so two taps that point
 * at each other never run together.
 */
namespace Zalmera
{
    using UnityEngine;
    using System.Collections;

    public class SinkTap : MonoBehaviour
    {
        public AudioClip clip;

        public SpriteRenderer srWater;

        public SinkTap other;

        public bool IsOn{ get; set; }

        public float wWater,hWater;

        private PickController pc;
        private AudioController ac;
        private Coroutine waterAnim;

        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect,clip.name,1,true,transform,true);
        }

        private void HandleMouseUp()
        {
            if(!IsOn){
                OpenTap();
            }
            else{
                CloseTap();
            }
        }

        IEnumerator YAnimWater(){
            srWater.gameObject.SetActive(true);
            srWater.transform.localScale = new Vector3(wWater,0,0);

            float counter = 0;
            // The counter rises by 0.2 per frame, so the stream reaches hWater in five frames;
            // with hWater at 0 or below, the loop ends at once.
            while(srWater.transform.localScale.y < hWater){
                counter =  Mathf.Clamp(counter+0.2f, 0, 1);
                srWater.transform.localScale = new Vector3(wWater, Mathf.Lerp(0,hWater,counter),0);
                yield return null;
            }
        }
        public void OpenTap(){
            // Checking the water object's active state also blocks reopening while the water
            // sprite is still shown.
            if(!other.IsOn && !srWater.gameObject.activeSelf){

                IsOn = true;
                waterAnim = StartCoroutine(YAnimWater());
                ac.Play();
            
            }

        }
        public void CloseTap(){
            if(!other.IsOn && srWater.gameObject.activeSelf){
                srWater.gameObject.SetActive(false);
                if(waterAnim != null){
                    StopCoroutine(waterAnim);
                    waterAnim = null;
                }

                IsOn = false;
                ac.Stop();

            }
        }
    }
}
