/*
 * Defines store price metadata, a listener that raises IAP lifecycle events, and the IAP manager
 * singleton. A purchase by store ID is converted to an IAPProduct and sent to the inherited
 * Module. Its result updates item inventory through ItemInfoObject and then notifies subscribers
 * of success, or maps the failure to a PurchaseFailureReason.
 */
using System;
using System.Linq;
using fill;
using UnityEngine.Purchasing;

namespace Belravio
{
	public class IAPMetadata
	{
		public decimal LocalizedPrice;
        public string LocalizedPriceString;
        public string LocalizedTitle;
        public string LocalizedDescription;
        public string CurrencyCode;
	}
    
    public class IAPListener
    {
        public event Action OnInitialized;
        public event Action<string> OnFailedToInitialize;
        public event Action<IAPProduct, IAPResult> OnPurchased;

        /// <summary>
        /// Raising an event with no subscribers would throw NullReferenceException, so each Invoke
        /// method returns early when none are attached.
        /// </summary>
        public void InvokeInitialized()
        {
	        if (OnInitialized==null)return;
            this.OnInitialized();
        }

        public void InvokeFailedToInitialize(string error)
        {
	        if (OnFailedToInitialize == null)return;
	        this.OnFailedToInitialize(error);
        }

        public void InvokePurchased(IAPProduct product, IAPResult result)
        {
	        if (OnPurchased == null)return;
	        this.OnPurchased(product, result);
        }
    }

    public class IAPManager : ModuleManagerBase<IAPManager, IAPModule>
    {
	    public IAPItemMaster IAPItemMaster;

	    public event Action<string> OnIAPPurchaseSuccess;
	    public event Action<string, PurchaseFailureReason> OnIAPPurchaseFail;

	    /// <summary>
	    /// A paid purchase grants its item to ItemInfoObject and saves it before the success event.
	    /// </summary>
	    public void Purchase(string productId)
	    {
		    // An unknown productId becomes IAPProduct.None through the converter and is still
		    // passed to the module.
		    Purchase(IAPProductIdConverter.ToIAPProduct(productId), (product, result) =>
		    {
			    if (result == IAPResult.Succeed)
			    {
				    Grant(productId);
				    if (OnIAPPurchaseSuccess != null) OnIAPPurchaseSuccess(productId);
			    }
			    else if (OnIAPPurchaseFail != null)
			    {
				    // Only Cancelled maps to UserCancelled; every other non-success result is
				    // reported as Unknown.
				    OnIAPPurchaseFail(productId, result == IAPResult.Cancelled ? PurchaseFailureReason.UserCancelled : PurchaseFailureReason.Unknown);
			    }
		    });
	    }

	    public void Restore(Action<bool> callback)
	    {
		    Module.Restore(callback);
	    }

	    void Grant(string productId)
	    {
		    // First throws when no master entry's IdUnityIAP matches productId, so every
		    // purchasable ID must be listed in IAPItemMaster.
		    var item = IAPItemMaster.First(e => e.IdUnityIAP == productId);
		    var itemInfo = ItemInfoObject.Instance;
		    switch (item.Category)
		    {
			    case IAPItemMaster.ItemElement.ItemCategory.Hint:
				    itemInfo.AddHintItem(item.ExtraAsInt());
				    break;
			    // Ad removal also switches ads off at once through AdWrapper.DisableAds and logs a
			    // purchase event.
			    case IAPItemMaster.ItemElement.ItemCategory.RemoveAds:
				    itemInfo.HasRemoveAdsItem = true;
				    AdWrapper.DisableAds();
				    AnalyticsWrapper.LogPurchasedEvent();
				    break;
			    case IAPItemMaster.ItemElement.ItemCategory.UnLockMode:
				    itemInfo.AddAreaUnlockItem(item.ExtraAsStageMode());
				    break;
		    }
		    // For a category outside the three cases nothing is granted, but the save still runs.
		    itemInfo.Save();
	    }

	    public void Purchase(IAPProduct product, Action<IAPProduct, IAPResult> callback = null)
	    {
		    Module.Purchase(product, callback);
	    }

	    public IAPMetadata GetMetadata(IAPProduct product)
	    {
		    return Module.GetMetadata(product);
	    }

	    public void Debug_ConsumeAllProducts()
	    {
		    Module.Debug_ConsumeAllProducts();
	    }

	    /// <summary>
	    /// Asks the module for its listener on every access rather than caching it.
	    /// </summary>
	    public IAPListener Listener{get{return Module.GetListener();}}
    }
}
