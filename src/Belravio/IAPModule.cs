using System;

namespace Belravio
{
	/// <summary>
	/// Purchases report one IAPResult per call through the optional callback; Restore reports only
	/// a bool.
	/// </summary>
	public interface IAPModule : CallbackObject, ManagerModule
	{
		void Purchase(IAPProduct product, Action<IAPProduct, IAPResult> callback = null);
		void Restore(Action<bool> callback = null);

		void Debug_ConsumeAllProducts();

		IAPMetadata GetMetadata(IAPProduct product);

		IAPListener GetListener();
	}

	public enum IAPProductType
	{
		Consumable,
		NonConsumable,
	}

	/// <summary>
	/// The products the game sells; IAPProductIdConverter maps each to its store id.
	/// </summary>
	public enum IAPProduct
	{
		None,
		Hint5,
		Hint12,
		Hint30,
		RemoveAds,
		UnlockExpert,
		UnlockProfessional,
		UnlockMaster,
	}

	public enum IAPResult
	{
		Succeed,
		Failed,
		Cancelled,
	}
}
