/*
 * Turns the events of the ad listener types into UniRx observables, so ad callbacks can be
 * filtered and combined as streams. Each call wraps a single event. Subscribing attaches a handler
 * to that event and disposing the subscription detaches it. Nothing is buffered, so an event
 * raised before anyone subscribes is not seen.
 */
using UnityEngine;
using System;
using UniRx;
using Belravio;

public static class AdManagerReactiveExtensions {
    public static IObservable<AdCategory> OnAdLoadedAsObservable(this Belravio.AdListener adListener) {
		return Observable.FromEvent<AdCategory> (h => adListener.OnAdLoaded += h, h => adListener.OnAdLoaded -= h);
	}

	public static IObservable<Tuple<AdCategory, string>> OnAdFailedToLoadAsObservable(this Belravio.AdListener adListener) {
		// The failure event passes two arguments, but an observable carries one value per
		// notification. The conversion lambda turns each observer handler into an Action that
		// packs the category and message into a Tuple.
		return Observable.FromEvent<Action<AdCategory, string>, Tuple<AdCategory, string>>(h => (x, y) => h(Tuple.Create(x, y)), h => adListener.OnAdFailedToLoad += h, h => adListener.OnAdFailedToLoad -= h);
	}

	public static IObservable<AdCategory> OnAdOpeningAsObservable(this Belravio.AdListener adListener) {
		return Observable.FromEvent<AdCategory> (h => adListener.OnAdOpening += h, h => adListener.OnAdOpening -= h);
	}
	
	public static IObservable<AdCategory> OnAdClosedAsObservable(this Belravio.AdListener adListener) {
		return Observable.FromEvent<AdCategory> (h => adListener.OnAdClosed += h, h => adListener.OnAdClosed -= h);
	}

	public static IObservable<AdCategory> OnAdLeavingApplicationAsObservable(this Belravio.AdListener adListener) {
		return Observable.FromEvent<AdCategory> (h => adListener.OnAdLeavingApplication += h, h => adListener.OnAdLeavingApplication -= h);
	}

    /// <summary>
    /// Rewards come from the separate video listener type, not from the general ad listener.
    /// </summary>
    public static IObservable<AdCategory> OnAdRewardedAsObservable(this Belravio.VideoAdListener videoAdListener) {
		return Observable.FromEvent<AdCategory> (h => videoAdListener.OnAdRewarded += h, h => videoAdListener.OnAdRewarded -= h);
	}
}
