/*
 * An IAPModule whose purchase, restore and lifecycle methods do nothing and never call back. Its
 * getters return newly made empty objects.
 */
using System;

namespace Belravio
{
	///<summary>
	/// ダミーのIAPModule
	///</summary>
	public class DummyIAPModule : IAPModule
	{
		public void Purchase(IAPProduct product, Action<IAPProduct, IAPResult> callback = null)
		{
		}

		public void Restore(Action<bool> callback = null)
		{
		}

		public void Debug_ConsumeAllProducts()
		{
		}

		public IAPMetadata GetMetadata(IAPProduct product)
		{
			return new IAPMetadata();
		}

		public IAPListener GetListener()
		{
			// Returns a new IAPListener on each call, so handlers attached to one listener are not
			// kept by later calls.
			return new IAPListener();
		}

		public void OnInitialize()
		{
		}

		public void OnPause()
		{
		}

		public void OnResume()
		{
		}

		public void OnQuit()
		{
		}
    }
}
