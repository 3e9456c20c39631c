using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	// This IInAppPurchaseListener interface is created so that IInAppPurchaseHandler
	// and IStoreListenerProxy don't directly depend on AdType.
	internal interface IInAppPurchaseListener
	{
		/// <summary>
		/// Called once per finished purchase.
		/// </summary>
		void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);
		/// <summary>
		/// Return false to refuse a purchase for that SKU.
		/// </summary>
		bool FireIsValidPurchase(string sku);
	}
}
