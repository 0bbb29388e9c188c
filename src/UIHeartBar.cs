/*
 * Shows a row of heart slots matching how many hearts GameManager reports collected, and keeps it
 * current through EventsManager events. Handlers are subscribed in Start and removed in OnDestroy,
 * so a destroyed bar is no longer called. Moving a heart reveals the next hidden slot and animates
 * the heart there, a check plays the win sound once every slot shows, and clicking the gift
 * empties a full bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class UIHeartBar : MonoBehaviour
    {
        public List<GameObject> hearts;

        private void Start()
        {
            this.PopulateHeartsBar();
            EventsManager.Instance.OnMoveHeart += this.HandleMoveHeart;
            EventsManager.Instance.OnCheckHeartBar += this.HandleCheckHeartBar;
            EventsManager.Instance.OnClickGiftBox += this.HandleClickGift;
        }

        private void OnDestroy()
        {
            EventsManager.Instance.OnMoveHeart -= this.HandleMoveHeart;
            EventsManager.Instance.OnCheckHeartBar -= this.HandleCheckHeartBar;
            EventsManager.Instance.OnClickGiftBox -= this.HandleClickGift;
        }

        private void PopulateHeartsBar()
        {
            for (int index = 0; index < this.hearts.Count; ++index)
            {
                // Slots below HeartsCollected are shown: with five slots and three hearts, slots 0
                // to 2 appear.
                if (index < GameManager.Instance.HeartsCollected)
                {
                    this.hearts[index].gameObject.SetActive(true);
                    this.hearts[index].GetComponent<Image>().enabled = true;
                }
                else
                {
                    this.hearts[index].gameObject.SetActive(false);
                    this.hearts[index].GetComponent<Image>().enabled = false;
                }
            }
        }

        private void HandleCheckHeartBar()
        {
            for (int index = 0; index < this.hearts.Count; ++index)
            {
                // Any hidden slot ends the check silently, so the sound plays only when all slots
                // are active.
                if (!this.hearts[index].activeSelf)
                    return;
            }
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Win Gift Effect", 1f, false, false, true, 0.0f, null, false);
        }

        public void HandleClickGift()
        {
            // Clicking the gift does nothing until GameManager reports the bar full.
            if (!GameManager.Instance.HeartsBarIsFull)
                return;
            foreach (GameObject heart in this.hearts)
            {
                heart.SetActive(false);
                heart.GetComponent<Image>().enabled = false;
            }
        }

        /// <summary>
        /// Shows the first hidden slot and sends the heart there. If every slot is already shown,
        /// the heart goes to slot 0.
        /// </summary>
        private void HandleMoveHeart(GameObject go)
        {
            int slot = 0;
            for (int index = 0; index < this.hearts.Count; ++index)
            {
                if (!this.hearts[index].activeSelf)
                {
                    this.hearts[index].gameObject.SetActive(true);
                    slot = index;
                    break;
                }
            }
            // The moved object needs a Heart component, and the chosen slot's transform is the
            // animation target.
            go.GetComponent<Heart>().AnimGoToSlot(this.hearts[slot].transform);
        }
    }
}
