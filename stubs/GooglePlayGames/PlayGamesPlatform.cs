// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): configuring and
// activating the platform keeps nothing; sign-in and reports go through the UnityEngine.Social stand-in.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled { get; set; }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static void Activate()
		{
		}
	}
}
