/*
 * On click it calls GameManager.SetFirstLaunch and plays the menu button sound.
 */
using UnityEngine;

namespace Zalmera
{
    public class PlayButton : MonoBehaviour
    {
        public void OnMouseDown()
        {
            GameManager.Instance.SetFirstLaunch();
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Menu Button Press");
        }
    }
}
