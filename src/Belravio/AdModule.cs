using System;

namespace Belravio
{
	/// <summary>
	/// Placement keys for ads; every ad call below is keyed by one of these, so each placement can
	/// hold its own banner, interstitial or video.
	/// </summary>
	public enum AdCategory
	{
		/// <summary>
		/// 起動時（主に起動広告・ロード待機）
		/// </summary>
		Boot,
		/// <summary>
		/// 復帰時
		/// </summary>
		Resume,
		/// <summary>
		/// トップに戻るとき（結果画面とか）
		/// </summary>
		ReturnTop,
		/// <summary>
		/// 特になににも当てはまらない１週間に１回程度のインセンティブ広告に使おうと思って定義だけしてます。
		/// </summary>
		Reward,
		/// <summary>
		/// たまに追加課金用に表示する矩形バナー
		/// </summary>
		Rectangle,
		/// <summary>
		/// 次のゲーム開始時
		/// </summary>
		NextGame,
		/// <summary>
		/// なんとなくバナーが欲しいとき
		/// </summary>
		Banner,
	}

	/// <summary>
	/// Preset anchors; the x, y overload of SetBannerAdPosition places a banner outside these
	/// presets.
	/// </summary>
	public enum BannerAdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center,
	}

	/// <summary>
	/// Fixed banner dimensions in points, plus an adaptive smart size.
	/// </summary>
	public enum BannerAdSize
	{
		Size_320x50,
		Size_320x100,
		Size_300x250,
		Size_SmartBanner,
	}

	// ---------------------------------------------

	public interface AdModule : CallbackObject, ManagerModule
	{
		// -------- Banner -----------

		void InitializeBannerAd(AdCategory category, BannerAdSize adSize);
		/// <summary>
		/// The callback receives the category and whether the load succeeded.
		/// </summary>
		void LoadBannerAd(AdCategory category, Action<AdCategory, bool> callback = null);
		void ShowBannerAd(AdCategory category);
		void HideBannerAd(AdCategory category);
		AdListener GetBannerAdListener(AdCategory category);
		void SetBannerAdPosition(AdCategory category, BannerAdPosition position);
		void SetBannerAdPosition(AdCategory category, int x, int y);
		// --------

		// -------- Interstitial -----------

		/// <summary>
		/// Initializes the interstitial ad.
		/// </summary>
		/// <see cref="https://developers.google.com/admob/unity/interstitial"/> 
		void InitializeInterstitialAd(AdCategory category);
		/// <summary>
		/// The callback receives the category and whether the load succeeded.
		/// </summary>
		void LoadInterstitialAd(AdCategory category, Action<AdCategory, bool> callback = null);
		/// <summary>
		/// Shows the interstitial ad.
		/// </summary>
		/// <see cref="https://developers.google.com/admob/unity/interstitial"/> 
		void ShowInterstitialAd(AdCategory category, Action<AdCategory, bool> callback = null);
		AdListener GetInterstitialAdListener(AdCategory category);
		/// <summary>
		/// Determines whether the interstitial Ad has loaded.
		/// </summary>
		/// <returns><c>true</c> if the interstitial Ad has loaded; otherwise, <c>false</c>.</returns>
		bool IsInterstitialAdLoaded(AdCategory category);

		// -------- Interstitial ------------

		// -------- Reward Based Video -------------

		/// <summary>
		/// Initializes the reward based video ad.
		/// </summary>
		/// <see cref="https://developers.google.com/admob/unity/reward-based-video"/> 
		void InitializeRewarBasedVideoAd(AdCategory category);
		/// <summary>
		/// The show callback for videos takes a third bool beyond the category and success flag.
		/// </summary>
		void LoadRewardBasedVideoAd(AdCategory category, Action<AdCategory, bool> callback = null);
		/// <summary>
		/// Shows the reward based video ad.
		/// </summary>
		/// <see cref="https://developers.google.com/admob/unity/reward-based-video"/> 
		void ShowRewardBasedVideoAd(AdCategory category, Action<AdCategory, bool, bool> callback = null);
		/// <summary>
		/// Video listener is separate from AdListener because reward videos report extra events.
		/// </summary>
		VideoAdListener GetRewardBasedVideoAdListener(AdCategory category);
		/// <summary>
		/// Determines whether the reward based video Ad has loaded.
		/// </summary>
		/// <returns><c>true</c> if the reward based video Ad has loaded; otherwise, <c>false</c>.</returns>
		bool IsRewardBasedVideoAdLoaded(AdCategory category);

		// -------- Reward Based Video ------------

		// -------- Enable Disable -----------

		void DisableAds(params AdType[] adTypes);
		/// <summary>
		/// Overloads take any number of types or categories; calling with none passes an empty
		/// array.
		/// </summary>
		void DisableAds(params AdCategory[] adCategories);
		void EnableAds(params AdType[] adTypes);
		void EnableAds(params AdCategory[] adCategories);

		// -------- Enable Disable -----------
	}

	/// <summary>
	/// Ad formats, used by the type-wide overloads of DisableAds and EnableAds.
	/// </summary>
	public enum AdType
	{
		BannerView,
		Interstitial,
		RewardBasedVideo
	}
}
