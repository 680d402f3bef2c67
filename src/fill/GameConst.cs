using UnityEngine;

namespace fill
{
    /// <summary>
    /// ゲーム進行上の定数
    /// </summary>
    public static class GameConst
    {
        /// <summary>
        /// 初回から開放されているステージ数
        /// </summary>
        public const int InitialUnlockedMaxStage = 3;

        /// <summary>
        /// 広告の閲覧によって、解放される数
        /// </summary>
        public const int AddingStageUnlock = 3;

        /// <summary>
        /// 映像広告を視聴可能な回数
        /// </summary>
        public const int DefaultVideoAdHintCount = 4;

        /// <summary>
        /// Interstitial広告更新頻度、初期値はDefaultInterstitialNextFrequency回毎にinterstitial広告を表示する
        /// </summary>
        public const int DefaultInterstitialNextFrequency = 3;

        /// <summary>
        /// 縦２マスの数
        /// </summary>
        public static readonly Vector2 MaxPanel = new Vector2(6, 8);

        /// <summary>
        /// レベルの数
        /// </summary>
        public const int LevelCount = 5;
        /// <summary>
        /// 最終ステージ
        /// </summary>
        public const int MaxStage = 100;

        /// <summary>
        /// モードリリースした場合に、新しくリリースしたモードのステージ数（ = リリースしたモードでクリアすべきステージ数）
        /// </summary>
        public const int ModeReleaseCompleteCount = 250;

        /// <summary>
        /// 広告が出てこない数
        /// </summary>
        public const int StageCountOfInitialNoAds = 3;

    }
}
