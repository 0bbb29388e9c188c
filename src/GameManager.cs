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

        public void SetFirstLaunch()
        {
            FirstLaunchDone = true;
            SaveManager.Instance.SaveGame();
        }
    }
}
