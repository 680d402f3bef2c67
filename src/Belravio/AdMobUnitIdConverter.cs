/*
 * Maps each ad category to its AdMob ad unit ID through a fixed static table.
 */
using System.Collections.Generic;

namespace Belravio
{
	///<summary>
	/// AdMobのUnitIDに変換するクラス
	///</summary>
	public class AdMobUnitIdConverter
	{

		static Dictionary<AdCategory, string> dict = new Dictionary<AdCategory, string>()
		{
			{AdCategory.Boot, "YOUR_ADMOB_BOOT_UNIT_ID"},
			{AdCategory.Resume, "YOUR_ADMOB_RESUME_UNIT_ID"},
			{AdCategory.ReturnTop, "YOUR_ADMOB_RETURN_TOP_UNIT_ID"},
			{AdCategory.Reward, "YOUR_ADMOB_REWARD_UNIT_ID"},
			{AdCategory.Rectangle, "YOUR_ADMOB_RECTANGLE_UNIT_ID"},
			{AdCategory.NextGame, "YOUR_ADMOB_NEXT_GAME_UNIT_ID"},
			{AdCategory.Banner, "YOUR_ADMOB_BANNER_UNIT_ID"},
		};

		public static string ToUnitIdString(AdCategory c)
		{
			// The indexer throws KeyNotFoundException for a category that is not in the table.
			return dict[c];
		}
	}
}
