/*
 * Wraps the ad module behind a singleton and adds a native Android full-screen "Loading .."
 * overlay shown around interstitials. Ad calls pass straight to the inherited Module. OnInitialize
 * creates a persistent GameObject whose hidden behaviour receives application pause events and
 * runs coroutines. On pause the behaviour may raise the overlay and record the time; on resume it
 * either shows an interstitial behind the overlay or hides the overlay, depending on how long the
 * app was away. Overlay state is shared through static fields, and every view change is posted to
 * the Android UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Belravio
{
	///<summary>
	/// 広告管理クラス
	///</summary>
	public class AdManager : ModuleManagerBase<AdManager, AdModule>
	{
		public GameObject GameObject;

		private class AdManagerBehaviour : MonoBehaviour
		{
			/// <summary>
			/// When either flag is true, pausing does not raise the overlay, so an ad already on
			/// screen is not covered.
			/// </summary>
			public  bool IsInterstitialShowing;
			public  bool IsRewardedVideoAdShowing;
			/// <summary>
			/// UTC ticks of the last stamp. At pause it is compared against one second; at resume
			/// it is compared against MinIntervalTimeSec.
			/// </summary>
			private long intervalStartTime;
			
			/// <summary>
			/// Unity calls this with true when the app goes to the background and with false when
			/// it comes back.
			/// </summary>
			private void OnApplicationPause(bool pauseStatus)
			{
				if (pauseStatus)
				{
					if (AppConfig.Instance.AdManager.InterstitialAdOnResume.Enable && !IsInterstitialShowing && !IsRewardedVideoAdShowing && !isLoadingViewShowing)
					{
						// The overlay is raised only after 5 s of play, with a configured
						// category, and when more than one second (TicksPerSecond ticks) has
						// passed since the last stamp. For example, a stamp set 0.5 s before
						// pausing gives false.
						var isShowLoading = Time.time>5.0f && !string.IsNullOrEmpty(AppConfig.Instance.AdManager.InterstitialAdOnResume.Category) && DateTime.UtcNow.Ticks - intervalStartTime>  TimeSpan.TicksPerSecond;
						// The stamp is refreshed even when the overlay is not raised, so the
						// resume check measures the time spent away since this pause.
						UpdateIntervalStartTime();
						if (isShowLoading)
						{
							showLoadingView();
						}
					}
				}
				else
				{
					// Only a pause that raised the overlay can lead to an ad on resume.
					if (isLoadingViewShowing)
					{
						// Example: with MinIntervalTimeSec 30, being away 45 s gives 450,000,000
						// ticks against 300,000,000, so the ad path runs. Being away 10 s hides
						// the overlay instead.
						if (DateTime.UtcNow.Ticks - intervalStartTime > (long)(AppConfig.Instance.AdManager.InterstitialAdOnResume.MinIntervalTimeSec*TimeSpan.TicksPerSecond))
						{
							try
							{
								// Enum.Parse throws for a name that is not an AdCategory member.
								// The catch then removes the overlay rather than leaving it up.
								var category = (AdCategory) Enum.Parse(typeof(AdCategory), AppConfig.Instance.AdManager.InterstitialAdOnResume.Category);
								// Passing -1 makes ShowInterstitialWithLoading use the configured
								// LoadingTimeSec.
								AdManager.Instance.ShowInterstitialWithLoading(category, null, -1);
							}
							catch
							{
								hideLoadingView();
								
							}
						}
						else
						{
							hideLoadingView();

						}
					}
				}

				

			}

			public void UpdateIntervalStartTime()
			{
				intervalStartTime = DateTime.UtcNow.Ticks;
			}
		}

		/// <summary>
		/// Set at once by show and hide, even though the view change itself runs later on the UI
		/// thread.
		/// </summary>
		private static bool isLoadingViewShowing = false;

		/// <summary>
		/// Android View visibility constants, read once through JNI when the class is first used.
		/// </summary>
		private static int viewVisible = new AndroidJavaClass("android.view.View").GetStatic<int>("VISIBLE");
		private static int viewGone    = new AndroidJavaClass("android.view.View").GetStatic<int>("GONE");

		/// <summary>
		/// Built by the first showLoadingView and afterwards only switched between visible and
		/// gone.
		/// </summary>
		private static AndroidJavaObject jFrameLayout = null;
		private static AndroidJavaObject jActivity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");

		private class AndroidOnTouchListener : AndroidJavaProxy {
			public AndroidOnTouchListener() : base("android.view.View$OnTouchListener") {}

			/// <summary>
			/// Returning true consumes each touch, so while the full-screen overlay is visible the
			/// views beneath it get no input.
			/// </summary>
			bool onTouch(AndroidJavaObject v, AndroidJavaObject ev)
			{
				return true;
			}
		}

		private static void showLoadingView()
		{
			if (!AppConfig.Instance.AdManager.InterstitialAdOnResume.Enable)
			{
				return;
			}

			if (jFrameLayout == null)
			{
				// Android views must be created on the UI thread, so the build is posted there
				// instead of running on Unity's thread.
				jActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
				{
					// Text size scales with the value from NativeUtilsPlugin.GetWidth; for
					// example, 1080 gives 72, which setTextSize(float) reads as scaled pixels.
					var textSize = NativeUtilsPlugin.GetWidth()/15f;
					jFrameLayout = new AndroidJavaObject("android.widget.FrameLayout", jActivity);
					var textView = new AndroidJavaObject("android.widget.TextView", jActivity);
					// Alpha 204 of 255 makes the black background about 80% opaque.
					var backgroundColor = new AndroidJavaClass("android.graphics.Color").CallStatic<int>("argb", 204, 0, 0, 0);
					textView.Call("setBackgroundColor", backgroundColor);
					textView.Call("setText", "Loading .."); 
					textView.Call("setTextSize", textSize); 
					textView.Call("setTextColor", new AndroidJavaClass("android.graphics.Color").GetStatic<int>("WHITE"));  
					textView.Call("setGravity", new AndroidJavaClass("android.view.Gravity").GetStatic<int>("CENTER"));
					jFrameLayout.Call("addView", textView);
					jFrameLayout.Call("setOnTouchListener", new AndroidOnTouchListener());
					int match_parent = new AndroidJavaClass("android.view.ViewGroup$LayoutParams").GetStatic<int>("MATCH_PARENT");
					// MATCH_PARENT in both directions makes the overlay fill the activity, and
					// addContentView places it on top of the existing content.
					AndroidJavaObject layoutParams = new AndroidJavaObject("android.widget.FrameLayout$LayoutParams", match_parent, match_parent);
					jActivity.Call("addContentView", jFrameLayout, layoutParams);	
				}));
			}
			else
			{
				jActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
				{
					jFrameLayout.Call("setVisibility", viewVisible);
				}));
			}
                
			isLoadingViewShowing = true;
		}

		private static void hideLoadingView()
		{
			if (!AppConfig.Instance.AdManager.InterstitialAdOnResume.Enable)
			{
				return;
			}

			jActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				// The layout may not exist yet if hide runs before any show, so the null check is
				// made inside the UI-thread runnable.
				if (jFrameLayout != null)
				{
					jFrameLayout.Call("setVisibility", viewGone);
				}
			}));
			isLoadingViewShowing = false;
		}

		private static void BringToFrontLoadingView()
		{
			if (!AppConfig.Instance.AdManager.InterstitialAdOnResume.Enable)
			{
				return;
			}
		}             
		
		private AdManagerBehaviour behaviour;

		public override void OnInitialize()
		{
			// The "~" prefix plus the type name gives a GameObject named "~AdManager".
			// DontDestroyOnLoad keeps it, and with it the pause handler and coroutines, across
			// scene loads.
			GameObject = new GameObject("~" + this.GetType().Name);
			Object.DontDestroyOnLoad(GameObject);
			behaviour = GameObject.AddComponent<AdManagerBehaviour>();
		}

		///<summary>
		/// バナー広告を読み込む
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<param name="callback">コールバック(カテゴリ, 成否)</param>
		public void LoadBannerAd(AdCategory category, Action<AdCategory, bool> callback=null)
		{
			// This method, like the other ad methods below it, forwards its arguments unchanged to
			// the inherited Module.
			Module.LoadBannerAd(category, callback);
		}

		///<summary>
		/// バナー広告を表示する
		///</summary>
		///<param name="category">広告カテゴリ</param>
		public void ShowBannerAd(AdCategory category)
		{
			Module.ShowBannerAd(category);
		}

		///<summary>
		/// バナー広告を非表示にする
		///</summary>
		///<param name="category">広告カテゴリ</param>
		public void HideBannerAd(AdCategory category)
		{
			Module.HideBannerAd(category);
		}

		public AdListener GetBannerAdListener(AdCategory category)
		{
			return Module.GetBannerAdListener(category);
		}


		///<summary>
		/// バナー広告の表示位置を設定する
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<param name="position">表示位置</param>
		public void SetBannerAdPosition(AdCategory category, BannerAdPosition position)
		{
			Module.SetBannerAdPosition(category, position);
		}

		///<summary>
		/// バナー広告の表示位置を設定する
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<param name="x">X座標</param>
		///<param name="y">Y座標</param>
		public void SetBannerAdPosition(AdCategory category, int x, int y)
		{
			Module.SetBannerAdPosition(category, x, y);
		}
		
		///<summary>
		/// インタースティシャル広告を読み込む
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<param name="callback">コールバック(カテゴリ, 成否)</param>
		public void LoadInterstitialAd(AdCategory category, Action<AdCategory, bool> callback=null)
		{
			Module.LoadInterstitialAd(category, callback);
		}

		///<summary>
		/// インタースティシャル広告を表示する
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<param name="callback">コールバック(カテゴリ, 成否)</param>
		public void ShowInterstitial(AdCategory category, Action<AdCategory, bool> callback=null)
		{
			Module.ShowInterstitialAd(category, callback);
		}

		///<summary>
		/// インタースティシャル広告の表示直前、表示直後のイベントを受け取る
		///</summary>
		///<param name="category">広告カテゴリ</param>
		public AdListener GetInterstitialAdListener(AdCategory category)
		{
			return Module.GetInterstitialAdListener(category);
		}

		///<summary>
		/// インタースティシャル広告がキャッシュされているかどうか
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<returns>ロード済みならtrue</returns>
		public bool IsInterstitialAdLoaded(AdCategory category)
		{
			return Module.IsInterstitialAdLoaded(category);
		}

		///<summary>
		/// リワード広告を読み込む
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<param name="callback">コールバック(カテゴリ, 成否)</param>
		public void LoadRewardBasedVideoAd(AdCategory category, Action<AdCategory, bool> callback=null)
		{
			Module.LoadRewardBasedVideoAd(category, callback);
		}

		///<summary>
		/// リワード広告を表示する
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<param name="callback">コールバック(カテゴリ, 成否, 動画を中断したかどうか)</param>
		public void ShowRewardBasedVideoAd(AdCategory category, Action<AdCategory, bool, bool> callback=null)
		{
			Module.ShowRewardBasedVideoAd(category, callback);
		}

		///<summary>
		/// リワード広告の表示直前、表示直後のイベントを受け取る
		///</summary>
		///<param name="category">広告カテゴリ</param>
		public AdListener GetRewardBasedVideoAdListener(AdCategory category)
		{
			return Module.GetRewardBasedVideoAdListener(category);
		}

		///<summary>
		/// リワード広告がキャッシュされているかどうか
		///</summary>
		///<param name="category">広告カテゴリ</param>
		///<returns>ロード済みならtrue</returns>
		public bool IsRewardBasedVideoAdLoaded(AdCategory category)
		{
			return Module.IsRewardBasedVideoAdLoaded(category);
		}

		///<summary>
		/// インタースティシャル広告を読み込み表示する（ローディング付き）
		///</summary>
		///<param name="category"></param>
		///<param name="callback">コールバック(カテゴリ, 成否)</param>
		///<param name="loadingTimeSec">ローディング表示の表示時間（秒）</param>
		public void ShowInterstitialWithLoading(AdCategory category, Action<AdCategory, bool> callback = null, float loadingTimeSec = -1f)
		{
			showLoadingView();
			// A negative loadingTimeSec selects the configured LoadingTimeSec. For example, 2
			// waits two seconds, while -1 uses the config value.
			behaviour.StartCoroutine(loadingCoroutine(loadingTimeSec < 0 ? AppConfig.Instance.AdManager.InterstitialAdOnResume.LoadingTimeSec : loadingTimeSec, category, callback));
		}

		///<summary>
		/// 広告を非表示（お試し版
		///</summary>
		///<param name="AdTypes">非表示にする広告種別</param>
		public void DisableAds(params AdType[] adTypes)
		{
			Module.DisableAds(adTypes);
		}

		///<summary>
		/// 広告を非表示（お試し版
		///</summary>
		///<param name="AdTypes">非表示にする広告カテゴリ</param>
		public void DisableAds(params AdCategory[] adCategories)
		{
			Module.DisableAds(adCategories);
		}

		///<summary>
		/// 広告を再表示（お試し版
		///</summary>
		///<param name="AdTypes">再表示にする広告種別</param>
		public void
			EnableAds(params AdType[] adTypes)
		{
			Module.EnableAds(adTypes);
		}

		///<summary>
		/// 広告を再表示（お試し版
		///</summary>
		///<param name="AdTypes">再表示にする広告カテゴリ</param>
		public void EnableAds(params AdCategory[] adCategories)
		{
			Module.EnableAds(adCategories);
		}

		public void UpdateIntervalStartTime()
		{
			// Restamping here means a pause within the next second will not raise the overlay.
			behaviour.UpdateIntervalStartTime();

		}

		private IEnumerator loadingCoroutine(float waitTime, AdCategory category, Action<AdCategory, bool> callback)
		{
			// The end-of-frame wait puts one rendered frame between raising the overlay and
			// starting the delay.
			yield return new WaitForEndOfFrame();
			
			// This is a realtime wait, so a timeScale of 0 does not hold back the ad.
			yield return new WaitForSecondsRealtime(waitTime);
			ShowInterstitial(category, (cat, ret) =>
			{
				// The overlay stays up until the module reports the interstitial result. It is
				// then hidden before the caller's callback runs.
				hideLoadingView();
				if (callback!=null)callback(cat, ret);
			});
			

		}
	}
}
