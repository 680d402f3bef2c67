// Stand-in for the app store behind Belravio.IAPModule: every purchase is answered unpaid and Restore finds
// nothing; only a test's own call to AnswerPaidForTest(true) makes purchases pay. Printed as "[store] ...".
using System;
using UnityEngine;

namespace Belravio
{
	public class StoreIAPModule : IAPModule
	{
		private static bool paid;
		private readonly IAPListener listener = new IAPListener();

		public static void AnswerPaidForTest(bool paid)
		{
			StoreIAPModule.paid = paid;
		}

		public void Purchase(IAPProduct product, Action<IAPProduct, IAPResult> callback = null)
		{
			var result = paid ? IAPResult.Succeed : IAPResult.Failed;
			EngineHost.Print("store", "purchase " + product + (paid ? " paid" : " unpaid"));
			if (callback != null)
				callback(product, result);
			if (paid)
				listener.InvokePurchased(product, result);
		}

		public void Restore(Action<bool> callback = null)
		{
			if (callback != null)
				callback(false);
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
			return listener;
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
