/*
 * On every scene load it hides all its children and stops the rain loop. In the Yard it then shows
 * the child whose index equals the selected Season value, and it starts the rain loop only in
 * Winter.
 */
using UnityEngine;

namespace Zalmera
{
    public class Seasons : MonoBehaviour
    {
        AudioController ac;

        void Start()
        {
            EventsManager.Instance.OnLoadScene += HandleLoadScene;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Outdoor Rain Loop", 1f, true, null, false);
        }

        void OnDestroy()
        {
            EventsManager.Instance.OnLoadScene -= HandleLoadScene;
        }

        void HandleLoadScene(Scene scene)
        {
            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(false);
            }

            ac.Stop();

            if (scene == Scene.Yard)
            {
                // The children must be ordered like the Season enum; a value past the last child
                // makes GetChild throw.
                transform.GetChild((int)GameManager.Instance.selectedSeason).gameObject.SetActive(true);

                if (GameManager.Instance.selectedSeason == Season.Winter)
                {
                    ac.Play();
                }
            }
        }
    }
}
