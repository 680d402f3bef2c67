/*
 * Names the remote config keys for ad switches, ad intervals, the initial ad-free stage count and
 * iOS haptics, and gives the fallback value for each in DefaultSettings. Two maps link keys to ad
 * categories: one for the on/off keys and one for the interval keys. InitAdFreeTimeNext and the
 * haptic key appear in neither map, so code that walks the maps skips them.
 */
using Belravio;
using System.Collections.Generic;

public static class RemoteConfigConstant
{
    /// <summary>
    /// The four enable keys map one-to-one to categories in EnableKeyToCategoryMap;
    /// AdWrapper.ShowBoot reads EnableAdBoot directly.
    /// </summary>
    public static readonly string EnableAdBoot = "ENABLE_AD_BOOT";
    public static readonly string EnableAdResume = "ENABLE_AD_RESUME";
    public static readonly string EnableAdReturnTop = "ENABLE_AD_RETURN_TOP";
    public static readonly string EnableAdNextGame = "ENABLE_AD_NEXT_GAME";

    //Timer
    public static readonly string AdIntervalSecResume = "AD_INTERVAL_SEC_RESUME";
    /// <summary>
    /// The interval keys default to 60, 60 and 120; Boot has no interval key, so it is absent from
    /// IntervalKeyToCategoryMap.
    /// </summary>
    public static readonly string AdIntervalSecReturnTop = "AD_INTERVAL_SEC_RETURN_TOP";
    public static readonly string AdIntervalSecNextGame = "AD_INTERVAL_SEC_NEXT_GAME";
    /// <summary>
    /// Despite its name this is not a time: its default comes from
    /// GameConst.StageCountOfInitialNoAds, which is 3.
    /// </summary>
    public static readonly string InitAdFreeTimeNext = "INIT_AD_FREE_TIME_NEXT";

    /// <summary>
    /// Defaults to true and is not linked to any ad category.
    /// </summary>
    public static readonly string EnableFeatureIOSHaptic = "ENABLE_FEATURE_IOS_HAPTIC";

    /// <summary>
    /// デフォルト値
    /// </summary>
    public static readonly Dictionary<string, object> DefaultSettings = new Dictionary<string, object>
    {
        {EnableAdBoot, true},
        {EnableAdResume, true},
        {EnableAdReturnTop, true},
        {EnableAdNextGame, true},
        {AdIntervalSecResume, 60}, //起動時から60sec後からの表示ルール
        {AdIntervalSecReturnTop, 60}, //起動時から60sec後からの表示ルール
        {AdIntervalSecNextGame, 120}, //起動時から120sec後からの表示ルール
          {InitAdFreeTimeNext, fill.GameConst.StageCountOfInitialNoAds}, //広告なし対象のステージクリア数
        {EnableFeatureIOSHaptic, true} //iOSのHaptic制御がオンかどうか
    };

    /// <summary>
    /// ON/OFFのキーと広告カテゴリのマップ
    /// </summary>
    public static readonly Dictionary<string, AdCategory> EnableKeyToCategoryMap = new Dictionary<string, AdCategory>
    {
        {EnableAdBoot,AdCategory.Boot},
        {EnableAdResume,AdCategory.Resume},
        {EnableAdReturnTop,AdCategory.ReturnTop},
        {EnableAdNextGame,AdCategory.NextGame}
    };

    /// <summary>
    /// インターバルのキーと広告カテゴリのマップ
    /// </summary>
    public static readonly Dictionary<string, AdCategory> IntervalKeyToCategoryMap = new Dictionary<string, AdCategory>
    {
        {AdIntervalSecResume,AdCategory.Resume},
        {AdIntervalSecReturnTop,AdCategory.ReturnTop},
        {AdIntervalSecNextGame,AdCategory.NextGame}
    };
}
