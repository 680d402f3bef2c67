// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): sign-in always succeeds,
// reports and UI calls are printed as "[social] ..." and answer true.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			/// <summary>
			/// Authenticate marks the user signed in and calls back before it returns, whereas
			/// sign-in through the Play Games platform answers later, after its own sign-in flow.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				EngineHost.Print("social", "signed in");
				if (callback != null)
					callback(true);
			}
		}

		private static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Report("report score " + board + " " + score, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report("report progress " + achievementID + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture), callback);
		}

		public static void ShowLeaderboardUI()
		{
			Report("show leaderboard", null);
		}

		public static void ShowAchievementsUI()
		{
			Report("show achievements", null);
		}

		private static void Report(string text, Action<bool> callback)
		{
			EngineHost.Print("social", text);
			if (callback != null)
				callback(true);
		}
	}
}
