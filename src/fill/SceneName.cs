/*
 * Holds scene names as string constants so that every scene lookup shares one spelling.
 */
namespace fill
{
	public static class SceneName
	{
		public const string Manager = "Manager";
		public const string Main = "Main";

		public const string Recommend = "Recommend";
		/// <summary>
		/// These four share their names with the StageMode members.
		/// </summary>
		public const string Beginner = "Beginner";
		public const string Expert = "Expert";
		public const string Professional = "Professional";
		public const string Master = "Master";
		public const string StageSelect = "StageSelect";

		public const string Game = "Game";
		public const string Complete = "Complete";
	}
}
