/*
 * A slide that carries a character down. Its PlaceHolder's collider is off while the slide itself
 * is dragged. An arriving character is stored and locked from picking while the slide animation
 * and sound play, and AnimDone later releases it.
 */
using UnityEngine;

namespace Zalmera
{
    public class TunnelSlider : MonoBehaviour
    {
        public PlaceHolder ph;

        Transform character;

        PickController pc;

        AudioController ac;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnAction += HandleActionMouseUp;
            ph.OnWasAttached += HandleWasAttached;
            ph.OnWasDetached += HandleWasDetached;
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Garden - 4. Slide Down", 1f, true, transform);
        }
        void HandleMouseDown()
        {
            // Keeps the slide's own holder from catching anything during the drag; the OnAction
            // callback turns it back on.
            ph.GetComponent<Collider2D>().enabled = false;
        }

        void HandleActionMouseUp(Collider2D coll)
        {
            ph.GetComponent<Collider2D>().enabled = true;
        }

        void HandleWasAttached(Transform obj)
        {
            character = obj;
            character.GetComponent<PickController>().DisablePick();
            GetComponent<Animator>().Play("play");
            ac.Play();
        }

        void HandleWasDetached(Transform obj)
        {
            GetComponent<Animator>().Play("default");
            ac.Stop();
        }

        /// <summary>
        /// Needs an earlier attach to have set character. Raises the tube slider heart, unparents
        /// the character and makes it pickable again.
        /// </summary>
        public void AnimDone()
        {
            EventsManager.Instance.TriggerShowHeart(HeartType.YardTubeSlider);
            character.SetParent(null);
            ac.Stop();
            character.GetComponent<PickController>().EnablePick();
        }
    }
}
