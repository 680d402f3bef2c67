/*
 * Keeps a tag name as a constant so that tag lookups share one spelling.
 */
namespace fill
{
	public static class TagName
	{
		public const string Panel = "Panel"; // セーブデータリセットメニュー、セーブデータロードメニュー等のメインのパネル
	}
}
