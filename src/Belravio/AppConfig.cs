/*
 * Holds the app's settings for ads, attribution, push notifications and remote config in one
 * asset, reached through the lazily loaded Instance. Nested serializable classes group each
 * service's fields so the Unity inspector shows them as foldouts. The top-level fields at the end
 * hold one instance of each group.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Belravio{

public class AppConfig : ScriptableObject
{
	#region static
	/// <summary>
	/// Cached asset, which stays null until Instance is first read.
	/// </summary>
	static AppConfig _instance;
	public static AppConfig Instance{
		get{
			// Loads only on first access. If no asset named AppConfig sits under a Resources
			// folder, Load returns null, so Instance returns null and tries again on the next
			// call.
			if(_instance == null)
			{
				// 設定ファイルを読み込む
				_instance = Resources.Load<AppConfig>("AppConfig");
			}
			return _instance;
		}
	}

	#endregion

	#region Inspector

	[Serializable]
	public class AdManagerConfig{
		public InterstitialAdOnResumeConfig InterstitialAdOnResume;
		public bool AudioMute = true;
	}

	/// <summary>
	/// By default at most one interstitial is shown every 30 seconds, with a 0.7-second wait before
	/// loading starts.
	/// </summary>
	[Serializable]
	public class InterstitialAdOnResumeConfig{
		public bool Enable;
		/// <summary>
		/// 広告対象カテゴリ
		/// カテゴリ内の全ユニットを表示する。なので広告ユニットが2つ以上だとALLは出ない
		/// </summary>
		public string Category;
		/// <summary>
		/// 最小の表示間隔（秒）
		/// </summary>
		public float MinIntervalTimeSec=30;
		/// <summary>
		/// 広告読込インターバル（秒）
		/// 広告の読込みが始まるまでのインターバル
		/// </summary>
		public float LoadingTimeSec=0.7f;
	}
	
	/// <summary>
	/// AppsFlyer の設定
	/// </summary>
	[Serializable]
	public class AppsFlyerConfig{
		public string DevKey;
		public string IOSAppID;
	}

	/// <summary>
	/// OneSignalの設定
	/// </summary>
	[Serializable]
	public class OneSignalConfig{
		public OneSignalConfigiOS IOS;
		public OneSignalConfigAndroid Android;
	}

	[Serializable]
	public class OneSignalConfigiOS{
		public string AppID;
	}

	[Serializable]
	public class OneSignalConfigAndroid{
		public string AppID;
		public string GoogleProjectNumber;
	}

	/// <summary>
	/// AdMob の設定
	/// </summary>
	[Serializable]
	public class AdMobConfig{
		public AdMobConfigPlatform IOS;

		public AdMobConfigPlatform Android;

		/// <summary>
		/// Returns the Android settings whatever platform is running; this getter never reads IOS.
		/// </summary>
		public AdMobConfigPlatform Current{
			get{
				return Android;
			}
		}

		/// <summary>
		/// Hidden in the inspector but, being public, still serialized with the asset.
		/// </summary>
		[HideInInspector]
		public List<string> AdMobModuleClassNameList;
	}

	[Serializable]
	public class AdMobConfigPlatform{
		public string AppId;
		public List<AdMobAdUnitConfig> AdUnitList;
	}

	[Serializable]
	public class AdMobAdUnitConfig{
		public string Category;
		public string AdUnitId;
		public AdType AdType;
		public BannerAdSize AdSize;
		/// <summary>
		/// Newly added ad units default to loading automatically.
		/// </summary>
		public bool AutoLoad = true;
	}

	/// <summary>
	/// AdMobAppLovin の設定
	/// </summary>
	[Serializable]
	public class AdMobAppLovinConfig
	{
		public string SdkKey = "";
	}

	/// <summary>
	/// AdMobVungle の設定
	/// </summary>
	[Serializable]
	public class AdMobVungleConfig{
		public AdMobVungleConfigPlatform IOS;

		public AdMobVungleConfigPlatform Android;
	}

	[Serializable]
	public class AdMobVungleConfigPlatform{
		public List<string> PlacementID;
	}

	/// <summary>
	/// Firebase RemoteConfig の設定
	/// </summary>
	[Serializable]
	public class FirebaseRemoteConfigConfig{
		/// <summary>
		/// キャッシュの有効時間（秒）
		/// </summary>
		public long CacheExpirationSec = 24*60*60;

		/// <summary>
		/// デバッグ時のキャッシュの有効時間（秒）
		/// 長すぎても短すぎても良くない。
		/// </summary>
		public long CacheExpirationSecDev = 5*60;
	}
	#endregion

	/// <summary>
	/// One instance per service group; the inspector edits these and the asset stores them.
	/// </summary>
	public AdManagerConfig AdManager;
	public AppsFlyerConfig AppsFlyer;
	public OneSignalConfig OneSignal;
	public AdMobConfig AdMob;
	public AdMobAppLovinConfig AdMobAppLovin;
	public AdMobVungleConfig AdMobVungle;
	/// <summary>
	/// Remote config cache defaults to one day (24*60*60 = 86400 s), and to 300 s (5*60) for
	/// development.
	/// </summary>
	public FirebaseRemoteConfigConfig FirebaseRemoteConfig;
}
}
