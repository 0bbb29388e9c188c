/*
 * Toggles the assigned characters panel on each click and plays the menu button press effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Zalmera
{
    public class UIButtonShowPanel : MonoBehaviour, IPointerClickHandler
    {
        public UICharactersPanel panel;

        public void OnPointerClick(PointerEventData eventData)
        {
            panel.ShowOrHide();
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Menu Button Press", 1f, false, false, true, 0f, null,false);
        }
    }
}
