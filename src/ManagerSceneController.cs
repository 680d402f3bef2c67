/*
 * Runs the boot sequence. Start waits for the boot ad to close, then ShowSecondSplash fades the
 * logo in. When the fade ends, LoadMainScene hooks banner-click logging, shows the banner and
 * starts loading the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Belravio;
using UniRx;

/// <summary>
/// Manager scene controller.
/// </summary>
public class ManagerSceneController : MonoBehaviour
{
    [SerializeField]
    Image logo;

    void Start()
    {
        var listener = AdWrapper.BootListener;

        // The close handler is attached before ShowBoot is called, so a close that follows the
        // show reaches ShowSecondSplash.
        listener.OnAdClosedAsObservable().Subscribe(
            adCategory => { ShowSecondSplash(); }
            );

        AdWrapper.ShowBoot();
    }

    void ShowSecondSplash()
    {
        float duration = 0.2f;
        // Fades the logo's alpha to fully opaque over 0.2 seconds, easing in; LoadMainScene runs
        // only once the fade completes.
        logo.DOFade(1f, duration).SetEase(Ease.InCubic).OnComplete(LoadMainScene);
    }

    static void LoadMainScene()
    {
        // バナーの情報を受け取る.
        var bannerListener = AdWrapper.BannerListener;
        bannerListener.OnAdOpeningAsObservable().Subscribe(
            adCategory => fill.AnalyticsWrapper.LogAdEvent(fill.AnalyticsWrapper.AdEventName.ad_click_banner_footer)
        );
        AdWrapper.ShowBanner();
        SceneManager.LoadSceneAsync("Main");
    }
}
