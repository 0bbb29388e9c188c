/*
 * Runs a wardrobe whose door animation, visible clothes and clickable colliders follow a season
 * index. OpenClose toggles the door. ChangeSeason disables the current season's colliders,
 * advances the index with wrap-around, and runs a coroutine that closes the door if needed, waits
 * 0.6 s, activates the new season's clothes and colliders, records the season in GameManager and
 * opens the door. ShowContent and HideContent switch the content object and the current season's
 * colliders.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class Wardrobe : MonoBehaviour
    {
        #region Fields And Properties
        public AudioClip[] seasonClips;
        public AudioClip[] clips;
        public GameObject[] seasons;
        public Transform[] seasonsColliders;
        public Transform wardrobeColliders;
        public GameObject wardrobeContent;
        public BoxCollider2D bigBoxCollider;
        public bool IsOpened { get; set; }

        /// <summary>
        /// Index into seasons, seasonsColliders and seasonClips, so those arrays must line up; it
        /// is also cast to Season, so their order follows that enum's values.
        /// </summary>
        private int seasonIndex;
        #endregion

        #region Start, Open, Close etc...
        private void Start()
        {
            seasonIndex = 0;
            // All colliders under wardrobeColliders start disabled; only ShowNewSeasonClothes and
            // ShowContent turn season colliders back on.
            Collider2D[] wardrobeCollider = wardrobeColliders.GetComponentsInChildren<Collider2D>();
            foreach(Collider2D coll in wardrobeCollider)
            {
                coll.enabled = false;
            }
        }

        private void Open()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, clips[0].name);
            // bigBoxCollider is enabled only while the wardrobe is closed.
            bigBoxCollider.enabled = false;
            GetComponent<Animator>().Play("open");
            IsOpened = true;
        }

        private void Close()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, clips[1].name);
            bigBoxCollider.enabled = true;
            GetComponent<Animator>().Play("close");
            IsOpened = false;
        }

        private IEnumerator YAnim()
        {
            // Both branches wait 0.6 s before swapping clothes; an open wardrobe first plays its
            // close animation, while a closed one only waits and then opens.
            if(IsOpened)
            {
                Close();
                yield return new WaitForSeconds(0.6f);
                ShowNewSeasonClothes();
                Open();
            }
            else
            {
                yield return new WaitForSeconds(0.6f);
                ShowNewSeasonClothes();
                Open();
            }
        }

        private void ShowNewSeasonClothes()
        {
            // ChangeSeason wraps seasonIndex to 0 as it moves it past the last season, so this
            // check and the one in HideContent find it already in range.
            if(seasonIndex == seasons.Length)
            {
                seasonIndex = 0;
            }

            foreach(GameObject go in seasons)
            {
                go.SetActive(false);
            }
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, seasonClips[seasonIndex].name);
            seasons[seasonIndex].SetActive(true);
            // The index becomes the Season value with the same number, e.g. index 0 gives the
            // enum's zero value.
            GameManager.Instance.selectedSeason = (Season)seasonIndex;
            Collider2D[] colls = seasonsColliders[seasonIndex].GetComponentsInChildren<Collider2D>();
            foreach(Collider2D coll in colls)
            {
                coll.enabled = true;
            }
        }

        public void ChangeSeason()
        {
            Collider2D[] colls = seasonsColliders[seasonIndex].GetComponentsInChildren<Collider2D>();
            foreach(Collider2D coll in colls)
            {
                coll.enabled = false;
            }
            seasonIndex++;
            // e.g. with four seasons, index 3 advances to 4 and wraps to 0.
            if(seasonIndex == seasons.Length)
            {
                seasonIndex = 0;
            }
            StartCoroutine(YAnim());
        }

        public void OpenClose()
        {
            if(IsOpened)
            {
                Close();
            }
            else
            {
                Open();
            }
        }

        public void ShowContent()
        {
            Collider2D[] colls = seasonsColliders[seasonIndex].GetComponentsInChildren<Collider2D>();
            foreach(Collider2D coll in colls)
            {
                coll.enabled = true;
            }

            wardrobeContent.SetActive(true);

            // Index 0 raises the Summer heart and index 2 the Winter heart; any other index raises
            // none.
            if(seasonIndex == 0)
            {
                EventsManager.Instance.TriggerShowHeart(HeartType.Summer);
            }
            else if(seasonIndex == 2)
            {
                EventsManager.Instance.TriggerShowHeart(HeartType.Winter);
            }
        }

        public void HideContent()
        {
            if(seasonIndex == seasons.Length)
            {
                seasonIndex = 0;
            }
            Collider2D[] colls = seasonsColliders[seasonIndex].GetComponentsInChildren<Collider2D>();
            foreach(Collider2D coll in colls)
            {
                coll.enabled = false;
            }
            wardrobeContent.SetActive(false);
        }
        #endregion
    }
}
