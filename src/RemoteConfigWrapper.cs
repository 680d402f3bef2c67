using System;
using System.Collections.Generic;
using Belravio;
using UniRx;

public static class RemoteConfigWrapper {

    /// <summary>
    /// Every fetch result is multicast to subscribers; earlier results are not replayed to late
    /// subscribers.
    /// </summary>
    private static readonly ISubject<FirebaseRemoteConfig.FetchStatus> fetchStatusSubject = new Subject<FirebaseRemoteConfig.FetchStatus>();
    public static void Initialize() {

        Dictionary<string, object> defaults = RemoteConfigConstant.DefaultSettings;
        FirebaseRemoteConfig.Initialize (defaults, FetchCompleted);
    }

    private static void FetchCompleted(FirebaseRemoteConfig.FetchStatus fetchStatus) {
		fetchStatusSubject.OnNext (fetchStatus);
    }

	public static IObservable<FirebaseRemoteConfig.FetchStatus> OnFetchCompletedAsObservable() {
		return fetchStatusSubject;
	}
		
    /// <summary>
    /// Get BOOL value from remote form key.
    /// </summary>
    /// <returns>Updated value.</returns>
    /// <param name="key">Key.</param>
    public static bool GetBool(string key) {
        return FirebaseRemoteConfig.Instance.GetBool(key);
    }

    /// <summary>
    /// Get INT type value from remote form key.
    /// </summary>
    /// <returns>Updated value.</returns>
    /// <param name="key">Key.</param>
    public static long GetLong(string key) {
        return FirebaseRemoteConfig.Instance.GetLong(key);
    }

    /// <summary>
    /// Get STRING type value from remote form key.
    /// </summary>
    /// <returns>Updated value.</returns>
    /// <param name="key">Key.</param>
    public static string GetString(string key) {
        return FirebaseRemoteConfig.Instance.GetString(key);
    }
}
