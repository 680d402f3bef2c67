/*
 * Wraps one AdManager instance behind static entry points for boot, banner, rectangle, next-game,
 * return-top and reward ads. Initialize must run first: it creates the manager, then either
 * disables ads or positions the rectangle and banner and records whether this is the first launch.
 * Interstitial show methods pass through the shared AdIntervalTimer and reset it when they show.
 * Skipped boot ads still fire the boot listener's close notice. Reward results reach subscribers
 * through one shared Subject.
 */
using Belravio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public static class AdWrapper
{
    /// <summary>
    /// PlayerPrefs key for the first-launch check: when GetBool reports false for it, Initialize
    /// treats the run as the first launch and then sets it to true.
    /// </summary>
    private static readonly string SecondOrAfterTimeBoot = "SecondOrAfterTimeBoot";

    /// <summary>
    /// メニューの広告制御
    /// </summary>
    private static readonly AdIntervalTimer adIntervalTimer = new AdIntervalTimer();

    /// <summary>
    /// リワードビデオ用サブジェクト
    /// </summary>
    private static readonly Subject<Tuple<bool, bool>> rewardSubject = new Subject<Tuple<bool, bool>>();

    /// <summary>
    /// 広告マネージャー
    /// </summary>
    private static AdManager adManager;

    /// <summary>
    /// インストール後、初回のBoot時かどうかのフラグ
    /// </summary>
    private static bool initialBoot;

    /// <summary>
    /// Returnトップ広告の表示中かどうか
    /// </summary>
    public static bool IsShowingRetunTop { get; private set; }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="hasRemoveAds">広告確認済みフラグ</param>
    public static void Initialize(bool hasRemoveAds)
    {
        //Instance
        AdManager.Initialize<AdMobModule>();
        // Every other member dereferences adManager, so calling any of them before Initialize
        // throws a NullReferenceException.
        adManager = AdManager.Instance;


        // Returning here skips positioning and the first-launch check, so initialBoot keeps its
        // default false and the stored key is left unwritten for this run.
        if (hasRemoveAds)
        {
            DisableAds();
            return;
        }


        //レクタングル広告の位置設定
        int x = (int)(0.5f * (NativeUtilsPlugin.GetWidth() - 300));
        // Centers a 300x250 rectangle, then adds 50 units per 480 of screen height to y. Example
        // with width 720 and height 1280: x = 0.5*420 = 210, y = 0.5*1030 + 50*1280/480 = 515 +
        // 133.3, truncated to 648.
        int y = (int)(0.5f * (NativeUtilsPlugin.GetHeight() - 250) + 50f * NativeUtilsPlugin.GetHeight() / 480);
        adManager.SetBannerAdPosition(AdCategory.Rectangle, x, y);


        //バナーの位置設定
        adManager.SetBannerAdPosition(AdCategory.Banner, BannerAdPosition.Bottom);

        //初めての起動かどうかを判定し、ブートフラグをトグルする
        initialBoot = !PlayerPrefHelper.GetBool(SecondOrAfterTimeBoot);
        // The key is written only on the first launch, so later launches read true and initialBoot
        // becomes false.
        if (initialBoot) { PlayerPrefHelper.SetBool(SecondOrAfterTimeBoot, true); }
    }



    /// <summary>
    /// 広告を無効化する。
    /// </summary>
    public static void DisableAds()
    {
        // Only banner and interstitial types are passed; no reward video type is listed here.
        adManager.DisableAds(new AdType[] { AdType.BannerView, AdType.Interstitial });

        //広告無効時はアプリのレジューム広告もオフにする
        EnableResumeAd(false);
    }

    /// <summary>
    /// 起動時広告の表示に失敗した場合は、そのまま通知をさせて制御を返す。
    /// <see cref="ManagerSceneController"/> 
    /// </summary>
    public static void ShowBoot()
    {
        // Every early return below fires InvokeAdClosed on the boot listener, so code waiting on
        // BootListener gets a close notice even when no ad appears.
        var category = AdCategory.Boot;

        //初回起動時は表示しない
        if (initialBoot)
        {
            adManager.GetInterstitialAdListener(category).InvokeAdClosed(category);
            return;
        }

        //Firebaseのフラグによる判定
        if (!RemoteConfigWrapper.GetBool(RemoteConfigConstant.EnableAdBoot))
        {
            // A false EnableAdBoot value turns the boot ad off.
            adManager.GetInterstitialAdListener(category).InvokeAdClosed(category);
            return;
        }

        // Seconds since app startup in real time, unaffected by Time.timeScale; the same clock is
        // used for every timer check and reset in this class.
        float elapsedTimeSecForAfterLogin = UnityEngine.Time.realtimeSinceStartup;

        //タイマー判定をパスできるか
        if (!adIntervalTimer.Enable(AdCategory.Boot, elapsedTimeSecForAfterLogin))
        {
            adManager.GetInterstitialAdListener(category).InvokeAdClosed(category);
            return;
        }


        //ネイティブなローディング画面を表示
        ShowNativeLoading();


        // FromCoroutine is cold in UniRx, so the empty Subscribe is what actually starts
        // BootLoadingLoop; without it the loading view would stay up and no close notice would
        // fire.
        IObservable<Unit> bootObs = Observable.FromCoroutine(BootLoadingLoop);
        bootObs.Subscribe(_ => { });
    }

    /// <summary>
    /// 起動時广告リスナー
    /// </summary>
    public static AdListener BootListener
    {
        get { return adManager.GetInterstitialAdListener(AdCategory.Boot); }
    }

    #region Boot   

    /// <summary>
    /// Bootローディング中処理
    /// 起動してすぐに広告が表示されるようなレイテンシを防ぐ
    /// <see cref="AdWrapper.ShowBoot"/>
    /// </summary>
    static IEnumerator BootLoadingLoop()
    {
        //最初のTick
        var category = AdCategory.Boot;
        // The coroutine waits at most about 1.0s of real time in total (0.3s plus 0.7s) before
        // giving up on the boot ad.
        yield return new WaitForSecondsRealtime(0.3f);


        //1回目判定 
        if (adManager.IsInterstitialAdLoaded(category))
        {
            HideNativeLoading();

            // Resetting at show time makes the next boot interval count from this moment, not from
            // the check in ShowBoot.
            adIntervalTimer.ResetTimer(AdCategory.Boot, UnityEngine.Time.realtimeSinceStartup);
            adManager.ShowInterstitial(category, null);
            yield break;
        }

        //Wait
        yield return new WaitForSecondsRealtime(0.7f);

        // The loading view is hidden whether or not the second check finds an ad, so it never
        // outlives this coroutine.
        HideNativeLoading();


        //2回目の判定
        //結果がどちらでもとにかく通知はさせる。
        if (adManager.IsInterstitialAdLoaded(category))
        {
            adIntervalTimer.ResetTimer(AdCategory.Boot, UnityEngine.Time.realtimeSinceStartup);
            adManager.ShowInterstitial(category, null);
        }
        else
        {
            // No ad after both checks: a close notice is sent so the boot flow continues as if an
            // ad had closed.
            adManager.GetInterstitialAdListener(category).InvokeAdClosed(category);
        }
    }

    #endregion


    #region Banner

    /// <summary>
    /// バナー広告を表示する
    /// </summary>
    public static void ShowBanner()
    {
        adManager.ShowBannerAd(AdCategory.Banner);
    }

    /// <summary>
    /// バナー広告を非表示にする
    /// </summary>
    public static void HideBanner()
    {
        adManager.HideBannerAd(AdCategory.Banner);
    }
    /// <summary>
    /// １マスタイトルバナー広告リスナー
    /// </summary>
    public static AdListener BannerListener
    {
        get { return adManager.GetBannerAdListener(AdCategory.Banner); }
    }
    #endregion

    #region Rectangle

    /// <summary>
    /// バナー広告を表示する
    /// </summary>
    public static void ShowRectangle()
    {
        adManager.ShowBannerAd(AdCategory.Rectangle);
    }

    /// <summary>
    /// バナー広告を非表示にる
    /// </summary>
    public static void HideRectangle()
    {
        adManager.HideBannerAd(AdCategory.Rectangle);
    }

    /// <summary>
    /// 四角バナー広告リスナー
    /// </summary> 
    public static AdListener RectangleListener
    {
        get { return adManager.GetBannerAdListener(AdCategory.Rectangle); }
    }
    #endregion

    #region NextGame


    /// <summary>
    /// ゲーム開始時広告を表示
    /// </summary>
    public static void ShowNextGame()
    {
        // Unlike ShowBoot, a failed interval check returns silently, with no close notice sent to
        // NextGameListener.
        if (!adIntervalTimer.Enable(AdCategory.NextGame, UnityEngine.Time.realtimeSinceStartup)) { return; }

        //タイマーをリセットする
        adIntervalTimer.ResetTimer(AdCategory.NextGame, UnityEngine.Time.realtimeSinceStartup);

        adManager.ShowInterstitial(AdCategory.NextGame, null);
    }

    /// <summary>
    /// ゲーム開始時広告リスナー
    /// </summary>
    public static AdListener NextGameListener
    {
        get { return adManager.GetInterstitialAdListener(AdCategory.NextGame); }
    }

    #endregion

    #region ReturnTop


    /// <summary>
    /// リターントップ広告を表示
    /// </summary>
    public static void ShowReturnTop()
    {
        if (!adIntervalTimer.Enable(AdCategory.ReturnTop, UnityEngine.Time.realtimeSinceStartup)) { return; }

        //タイマーをリセットする
        adIntervalTimer.ResetTimer(AdCategory.ReturnTop, UnityEngine.Time.realtimeSinceStartup);
        // Set before showing and cleared only by the completion callback passed to
        // ShowInterstitial.
        IsShowingRetunTop = true;
        adManager.ShowInterstitial(AdCategory.ReturnTop, (category, b) => { IsShowingRetunTop = false; });
    }

    /// <summary>
    /// リターントップ広告リスナー
    /// </summary>
    public static AdListener ReturnTopListener
    {
        get { return adManager.GetInterstitialAdListener(AdCategory.ReturnTop); }
    }
    #endregion

    #region Reward



    /// <summary>
    /// リトライ広告を表示
    /// </summary>
    public static void ShowReward()
    {
        // The result is not returned here; it arrives later through ShowRewardCallBack and is
        // pushed to rewardSubject.
        adManager.ShowRewardBasedVideoAd(AdCategory.Reward, ShowRewardCallBack);
    }

    /// <summary>
    /// 動画広告表示完了コールバック
    /// </summary>
    private static void ShowRewardCallBack(AdCategory category, bool isShown, bool isRewarded)
    {
        // A Subject delivers only to observers subscribed at this moment; a subscriber added after
        // the callback fires does not receive this tuple.
        rewardSubject.OnNext(Tuple.Create(isShown, isRewarded));
    }

    /// <summary>
    /// リトライ報酬ビデオ広告用イベントストリームを発行する
    /// </summary> 
    /// <returns>
    /// Item1(isShown)広告が表示されたか<br />
    /// Item2(IsRewared)リワードが報酬されたか
    /// </returns>
    public static IObservable<Tuple<bool, bool>> ObservableReward()
    {
        // Every call returns the same Subject, so a subscription keeps receiving results for later
        // rewards until it is disposed.
        return rewardSubject;
    }

    /// <summary>
    /// リトライ報酬広告リスナー
    /// </summary>
    public static VideoAdListener RewardListener
    {
        // Explicit cast: throws InvalidCastException if the returned listener is not a
        // VideoAdListener.
        get { return (VideoAdListener)adManager.GetRewardBasedVideoAdListener(AdCategory.Reward); }
    }
    #endregion

    /// <summary>
    /// ネイティブローディング開始
    /// </summary>
    static void ShowNativeLoading()
    {
        InvokeAdManagerStatic("showLoadingView");
    }

    /// <summary>
    /// ネイティブローディング終了
    /// </summary>
    static void HideNativeLoading()
    {
        InvokeAdManagerStatic("hideLoadingView");
    }

    /// <summary>
    /// リフレクションを使用して、AdManagerの静的メソッドを実行する
    /// </summary>
    static void InvokeAdManagerStatic(string methodName)
    {
        // Any exception, including a method name that does not resolve, is swallowed, so a failed
        // call simply does nothing.
        try
        {
            Type type = typeof(AdManager);
            // Looks up a non-public static method on AdManager by name and calls it with no target
            // and no arguments.
            type.InvokeMember(methodName,
                BindingFlags.
                NonPublic |
                BindingFlags.InvokeMethod |
                BindingFlags.Static,
                null, null, new object[] { });
        }
        catch (Exception)
        {
            //何もしない
        }
    }


    /// <summary>
    /// アプリ起動時（以降バックグラウンドからのレジューム時）に自動で表示されるインタースティシャル広告を有効化
    /// </summary>
    public static void EnableResume(bool enable)
    {
        // Sets the same flag as EnableResumeAd; DisableAds goes through EnableResumeAd.
        AppConfig.Instance.AdManager.InterstitialAdOnResume.Enable = enable;
    }

    public static void SetInterval(AdCategory adCategory, long timeSec)
    {
        // Changes the interval that the Enable checks in ShowBoot, ShowNextGame and ShowReturnTop
        // test against for this category.
        adIntervalTimer.SetInterval(adCategory, timeSec);
    }

    /// <summary>
    /// アプリ起動時（以降バックグラウンドからのレジューム時）に自動で表示されるインタースティシャル広告を有効化
    /// </summary>
    public static void EnableResumeAd(bool enable)
    {
        AppConfig.Instance.AdManager.InterstitialAdOnResume.Enable = enable;
    }
}
