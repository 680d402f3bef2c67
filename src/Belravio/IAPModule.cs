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
	/// Only None is declared, so products must be added here before Purchase has anything to buy.
	/// </summary>
	public enum IAPProduct
	{
		None,
	}

	public enum IAPResult
	{
		Succeed,
		Failed,
		Cancelled,
	}
}
