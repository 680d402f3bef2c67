/*
 * Lists stage modes; None comes last, so the real modes take values 0 to 3.
 */
namespace fill
{
	/// <summary>
	/// ステージモード。
	/// </summary>
	public enum StageMode
	{
		Beginner,
		Expert,
		Professional,
		Master,
		None
	}

	// ---------------------------------------------------------------
}
