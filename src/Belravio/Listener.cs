using System;

namespace Belravio
{

/// <summary>
/// バナー広告、動画広告のリスナー基底
/// リスナーの役割として Invoke メソッドを使用できるのが便利ですね
/// プロパティにしようとも考えたのですが、ちょっと面倒だからやめる
/// </summary>
public class AdListener
{
	/// <summary>
	/// Every event carries the ad category, so one listener can serve several categories.
	/// </summary>
	public event Action<AdCategory> OnAdLoaded;

	/// <summary>
	/// 広告データの取得に失敗した場合
	/// </summary>
	public event Action<AdCategory, string> OnAdFailedToLoad;

	/// <summary>
	/// 広告が開かれようとしている場合
	/// </summary>
	public event Action<AdCategory> OnAdOpening;

	/// <summary>
	/// 広告が閉じられた場合
	/// </summary>
	public event Action<AdCategory> OnAdClosed;


	/// <summary>
	/// 広告をクリックすると概要を表示する Activity が起動し、
	/// アプリケーションが停止します。
	/// 一通りの処理が終了すると Activity が終了し、
	/// ユーザーはアプリケーションを再開します。
	/// </summary>
	public event Action<AdCategory> OnAdLeavingApplication;

	/// <summary>
	/// Returns early when nothing is subscribed, because raising an event with no handlers would
	/// throw a NullReferenceException. The other Invoke methods follow the same rule.
	/// </summary>
	public void InvokeAdLoaded(AdCategory category)
	{
		if(OnAdLoaded == null)
			return;
		OnAdLoaded( category );
	}
	public void InvokeAdFailedToLoad(AdCategory category, string message)
	{
		if (OnAdFailedToLoad == null)
			return;
		OnAdFailedToLoad(category, message);
	}
	public void InvokeAdOpening(AdCategory category)
	{
		if (OnAdOpening == null)
			return;
		OnAdOpening(category);
	}
	public void InvokeAdClosed(AdCategory category)
	{
		if (OnAdClosed == null)
			return;
		OnAdClosed(category);
	}
	public void InvokeAdLeavingApplication(AdCategory category)
	{
		if (OnAdLeavingApplication == null)
			return;
		OnAdLeavingApplication(category);
	}
}

/// <summary>
/// 動画広告リスナー
/// </summary>
public class VideoAdListener : AdListener
{
	/// <summary>
	/// 広告の再生が終了して、報酬が確定した
	/// </summary>
	public event Action<AdCategory> OnAdRewarded;

	/// <summary>
	/// 広告の再生が終了して、報酬が確定した
	/// </summary>
	/// <param name="category"></param>
	public void InvokeAdRewarded(AdCategory category)
	{
		// Raised through its own method, apart from OnAdClosed, so the reward is handled only when
		// it is confirmed.
		if(OnAdRewarded == null)
			return;
		OnAdRewarded(category);
	}
}

}
