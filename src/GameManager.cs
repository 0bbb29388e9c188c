using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zalmera
{
    /// <summary>
    /// Singleton game state: the drop spots, the yard's season, the hearts collected and the first
    /// launch. SaveManager stores and restores the hearts and the first launch.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        public List<PlaceHolder> allPlaceHolders = new List<PlaceHolder>();

        public Season selectedSeason;

        public int HeartsCollected { get; set; }

        public bool FirstLaunchDone { get; set; }

        /// <summary>
        /// The bar has a slot for each heart type, so it is full once that many are collected.
        /// </summary>
        public bool HeartsBarIsFull
        {
            get
            {
                return HeartsCollected >= Enum.GetValues(typeof(HeartType)).Length;
            }
        }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            EventsManager.Instance.OnClickGiftBox += HandleClickGiftBox;
        }

        void OnDestroy()
        {
            EventsManager.Instance.OnClickGiftBox -= HandleClickGiftBox;
        }

        /// <summary>
        /// The gift empties a full bar. UIHeartBar checks HeartsBarIsFull on the same event, so the
        /// count starts again from zero only after every listener has run.
        /// </summary>
        void HandleClickGiftBox()
        {
            if (HeartsBarIsFull)
            {
                Invoke("ResetHearts", 0);
            }
        }

        void ResetHearts()
        {
            HeartsCollected = 0;
            SaveManager.Instance.SaveGame();
        }

        public void SetFirstLaunch()
        {
            FirstLaunchDone = true;
            SaveManager.Instance.SaveGame();
        }
    }
}
