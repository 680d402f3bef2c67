/*
 * Holds the stage being played (mode, level, number) and the main page to open; because the object
 * survives scene loads, every scene sees the same values. Setup starts audio, analytics,
 * purchases, tracking and notifications, then remote config, then ads. The ads start from the
 * saved remove-ads flag and take their intervals from remote config values. IsHintStage looks up
 * the current stage number in the hint list for the current mode and level.
 */
using System;
using System.Collections.Generic;
using Belravio;
using UnityEngine;

namespace fill
{
    /// <summary>
    /// Kept across scenes: the stage being played and the menu page to open. Its Setup, in the
    /// Manager scene, starts the program's managers and saved data once.
    /// </summary>
    public class GameManager : TelleLor.Singleton<GameManager>
    {
        /// <summary>
        /// Width of the canvas reference resolution the UI is laid out for.
        /// </summary>
        private const float ReferenceWidth = 540f;

        [SerializeField]
        private HintStageMaster hintStageMaster;

        [SerializeField]
        private IAPItemMaster iapItemMaster;

        private int playStageNumber = 1;

        public event Action OnPlayStageNumberUpdate;

        public StageMode PlayStageMode { get; set; }

        public int PlayStageLevel { get; set; } = 1;

        public int PlayStageNumber
        {
            get { return playStageNumber; }
            set
            {
                playStageNumber = value;
                // The event fires on every set, even when the number is unchanged.
                if (OnPlayStageNumberUpdate != null)
                {
                    OnPlayStageNumberUpdate();
                }
            }
        }

        public int MainPageIndex { get; set; }

        public float DisplayResolutionScale
        {
            // For example a screen 1080 pixels wide gives 2, and one 540 wide gives 1.
            get { return Screen.width / ReferenceWidth; }
        }

        public bool IsHintStage()
        {
            // PlayStageLevel counts from 1, hence the minus one; level 0, or a level beyond the
            // mode's list, throws an ArgumentOutOfRangeException.
            return hintStageMaster[PlayStageMode][PlayStageLevel - 1].hintStageList.Contains(PlayStageNumber);
        }

        protected override void Setup()
        {
            DontDestroyOnLoad(gameObject);

            AudioManager.Initialize();
            AnalyticsManager.Initialize<DummyAnalyticsModule>();
            IAPManager.Initialize<StoreIAPModule>();
            IAPManager.Instance.IAPItemMaster = iapItemMaster;
            TrackingManager.Initialize<DummyTrackingModule>();
            NotificationManager.Initialize<DummyNotificationModule>();

            RemoteConfigWrapper.Initialize();

            AdWrapper.Initialize(ItemInfoObject.Instance.HasRemoveAdsItem);
            foreach (KeyValuePair<string, AdCategory> pair in RemoteConfigConstant.IntervalKeyToCategoryMap)
            {
                // These reads come after RemoteConfigWrapper.Initialize above; each key in the map
                // sets the interval of its ad category.
                AdWrapper.SetInterval(pair.Value, RemoteConfigWrapper.GetLong(pair.Key));
            }

            ApplicationInfoObject applicationInfo = ApplicationInfoObject.Instance;
            // Only the first launch records and saves the install time; later launches find it and
            // leave it unchanged.
            if (!applicationInfo.ExistInstallDateTime())
            {
                applicationInfo.RecordInstallDateTime(DateTime.Now);
                applicationInfo.Save();
            }

            AnalyticsWrapper.LogLaunchEvent();
        }
    }
}
