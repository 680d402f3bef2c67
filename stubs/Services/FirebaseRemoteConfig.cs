// Stand-in for Firebase Remote Config: there is no server, so every fetch fails and the getters answer the
// defaults handed to Initialize, converted to the type asked for.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Belravio
{
	public class FirebaseRemoteConfig
	{
		public enum FetchStatus
		{
			Failure,
		}

		public static readonly FirebaseRemoteConfig Instance = new FirebaseRemoteConfig();

		private Dictionary<string, object> defaults = new Dictionary<string, object>();

		public static void Initialize(Dictionary<string, object> defaults, Action<FetchStatus> fetchCompleted)
		{
			Instance.defaults = new Dictionary<string, object>(defaults);
			if (fetchCompleted != null)
				fetchCompleted(FetchStatus.Failure);
		}

		private object Value(string key)
		{
			object value;
			return defaults.TryGetValue(key, out value) ? value : null;
		}

		public bool GetBool(string key)
		{
			return Convert.ToBoolean(Value(key), CultureInfo.InvariantCulture);
		}

		public long GetLong(string key)
		{
			return Convert.ToInt64(Value(key), CultureInfo.InvariantCulture);
		}

		public string GetString(string key)
		{
			return Convert.ToString(Value(key), CultureInfo.InvariantCulture) ?? string.Empty;
		}
	}
}
