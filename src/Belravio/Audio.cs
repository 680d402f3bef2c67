/*
 * The position of each enum value indexes AudioConfig's BGM or SE clip list, so reordering the
 * values changes which clip plays.
 */
using UnityEngine;

namespace Belravio
{
	///<summary>
	/// サウンドの定数
	///</summary>
	namespace Audio
	{
		public enum BGM
		{
			bgm_game_1,
			bgm_game_2,
			bgm_game_3,
			bgm_game_4,
			bgm_top,
		}

		public enum SE
		{
			se_button_hint,
			se_button_no_hint,
			se_clear,
			se_color_fill,
			se_get_hint,
			se_select,
			se_slide,
		}
	}
}
