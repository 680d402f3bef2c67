// Stand-in for the Unity engine: Application on an Android device, SystemLanguage, RuntimePlatform, and
// RemoteSettings with nothing fetched.
using System.Globalization;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22,
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static SystemLanguage systemLanguage =>
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

		public static void OpenURL(string url) => EngineHost.Print("url", url);
	}

	public static class RemoteSettings
	{
		public static bool GetBool(string key, bool defaultValue = false) => defaultValue;
	}
}
