// Stand-in for the AdMob ad network behind Belravio.AdModule: ads fill unless a test sets AdMobModule.Fill to false;
// what a person would see is printed as "[ad] ...".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belravio
{
	public class AdMobModule : AdModule
	{
		public static bool Fill { get; set; } = true;

		// Lives on the frame loop: raises delayed events and holds the banners on screen (gone when destroyed).
		private class AdMobBehaviour : MonoBehaviour
		{
			public readonly HashSet<AdCategory> Banners = new HashSet<AdCategory>();
		}

		private readonly Dictionary<AdCategory, AdListener> bannerListeners = new Dictionary<AdCategory, AdListener>();
		private readonly Dictionary<AdCategory, AdListener> interstitialListeners = new Dictionary<AdCategory, AdListener>();
		private readonly Dictionary<AdCategory, VideoAdListener> videoListeners = new Dictionary<AdCategory, VideoAdListener>();
		private readonly HashSet<AdType> disabledTypes = new HashSet<AdType>();
		private readonly HashSet<AdCategory> disabledCategories = new HashSet<AdCategory>();
		private AdMobBehaviour behaviour;

		private AdMobBehaviour Behaviour
		{
			get
			{
				if (behaviour == null)
				{
					var go = new GameObject("~" + GetType().Name);
					UnityEngine.Object.DontDestroyOnLoad(go);
					behaviour = go.AddComponent<AdMobBehaviour>();
				}
				return behaviour;
			}
		}

		private static T GetListener<T>(Dictionary<AdCategory, T> listeners, AdCategory category) where T : AdListener, new()
		{
			T listener;
			if (!listeners.TryGetValue(category, out listener))
			{
				listener = new T();
				listeners[category] = listener;
			}
			return listener;
		}

		private bool Filled(AdType adType, AdCategory category)
		{
			return Fill && !Disabled(adType, category);
		}

		private bool Disabled(AdType adType, AdCategory category)
		{
			return disabledTypes.Contains(adType) || disabledCategories.Contains(category);
		}

		/// <summary>
		/// Load settles within the call, the listener event first and then the callback, whereas
		/// the AdMob SDK answers a load request later, once the network has replied.
		/// </summary>
		private bool Load(AdType adType, AdCategory category, AdListener listener, Action<AdCategory, bool> callback)
		{
			bool loaded = Filled(adType, category);
			if (loaded)
				listener.InvokeAdLoaded(category);
			else
				listener.InvokeAdFailedToLoad(category, "no fill");
			if (callback != null)
				callback(category, loaded);
			return loaded;
		}

		// -------- Banner -----------

		public void InitializeBannerAd(AdCategory category, BannerAdSize adSize)
		{
			// adSize is ignored here and only the listener is made, whereas AdMob creates a banner
			// view of the size asked for.
			GetBannerAdListener(category);
		}

		public void LoadBannerAd(AdCategory category, Action<AdCategory, bool> callback = null)
		{
			Load(AdType.BannerView, category, GetBannerAdListener(category), callback);
		}

		public void ShowBannerAd(AdCategory category)
		{
			if (Filled(AdType.BannerView, category) && Behaviour.Banners.Add(category))
				EngineHost.Print("ad", "banner " + category + " shown");
		}

		public void HideBannerAd(AdCategory category)
		{
			if (behaviour != null && behaviour.Banners.Remove(category))
				EngineHost.Print("ad", "banner " + category + " hidden");
		}

		public AdListener GetBannerAdListener(AdCategory category)
		{
			return GetListener(bannerListeners, category);
		}

		/// <summary>
		/// Both position overloads ignore their arguments in this stub, whereas AdMob moves the
		/// banner view to the place asked for.
		/// </summary>
		public void SetBannerAdPosition(AdCategory category, BannerAdPosition position)
		{
		}

		public void SetBannerAdPosition(AdCategory category, int x, int y)
		{
		}

		// -------- Interstitial -----------

		public void InitializeInterstitialAd(AdCategory category)
		{
			GetInterstitialAdListener(category);
		}

		public void LoadInterstitialAd(AdCategory category, Action<AdCategory, bool> callback = null)
		{
			Load(AdType.Interstitial, category, GetInterstitialAdListener(category), callback);
		}

		public void ShowInterstitialAd(AdCategory category, Action<AdCategory, bool> callback = null)
		{
			bool shown = IsInterstitialAdLoaded(category);
			var listener = GetInterstitialAdListener(category);
			if (shown)
			{
				listener.InvokeAdOpening(category);
				EngineHost.Print("ad", "interstitial " + category + " shown");
			}
			if (callback != null)
				callback(category, shown);
			// The interstitial closes in the same call, right after the callback, whereas AdMob
			// reports closing only when the person dismisses the ad.
			if (shown)
				listener.InvokeAdClosed(category);
		}

		public AdListener GetInterstitialAdListener(AdCategory category)
		{
			return GetListener(interstitialListeners, category);
		}

		public bool IsInterstitialAdLoaded(AdCategory category)
		{
			return Filled(AdType.Interstitial, category);
		}

		// -------- Reward Based Video -------------

		public void InitializeRewarBasedVideoAd(AdCategory category)
		{
			GetRewardBasedVideoAdListener(category);
		}

		public void LoadRewardBasedVideoAd(AdCategory category, Action<AdCategory, bool> callback = null)
		{
			Load(AdType.RewardBasedVideo, category, GetRewardBasedVideoAdListener(category), callback);
		}

		// The callback reads (category, shown, rewarded): a video shown here is always watched to the end.
		public void ShowRewardBasedVideoAd(AdCategory category, Action<AdCategory, bool, bool> callback = null)
		{
			if (!IsRewardBasedVideoAdLoaded(category))
			{
				if (callback != null)
					callback(category, false, false);
				return;
			}
			var listener = GetRewardBasedVideoAdListener(category);
			listener.InvokeAdOpening(category);
			EngineHost.Print("ad", "video " + category + " shown");
			listener.InvokeAdRewarded(category);
			if (callback != null)
				callback(category, true, true);
			Behaviour.StartCoroutine(CloseNextFrame(listener, category));
		}

		private static IEnumerator CloseNextFrame(AdListener listener, AdCategory category)
		{
			yield return null;
			listener.InvokeAdClosed(category);
		}

		public VideoAdListener GetRewardBasedVideoAdListener(AdCategory category)
		{
			return GetListener(videoListeners, category);
		}

		public bool IsRewardBasedVideoAdLoaded(AdCategory category)
		{
			return Filled(AdType.RewardBasedVideo, category);
		}

		// -------- Enable Disable -----------

		public void DisableAds(params AdType[] adTypes)
		{
			disabledTypes.UnionWith(adTypes);
			HideDisabledBanners();
		}

		public void DisableAds(params AdCategory[] adCategories)
		{
			disabledCategories.UnionWith(adCategories);
			HideDisabledBanners();
		}

		public void EnableAds(params AdType[] adTypes)
		{
			disabledTypes.ExceptWith(adTypes);
		}

		public void EnableAds(params AdCategory[] adCategories)
		{
			disabledCategories.ExceptWith(adCategories);
		}

		// A banner on screen goes away when its type or category is disabled.
		private void HideDisabledBanners()
		{
			if (behaviour == null)
				return;
			foreach (var category in new List<AdCategory>(behaviour.Banners))
			{
				if (Disabled(AdType.BannerView, category))
					HideBannerAd(category);
			}
		}

		public void OnInitialize()
		{
		}

		public void OnPause()
		{
		}

		public void OnResume()
		{
		}

		public void OnQuit()
		{
		}
	}
}
