using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// This interface is used in Google Mobile Ads Unity Plugin for providing a valid
	/// in-app purchase results.
	/// </summary>
	/// <remarks>
	/// <para>
	/// By implementing this interface, you can process in-app purchases from an in-app
	/// purchase ad and validate in-app purchases by receiving the IStoreListener instance
	/// that handles in-app purchases in your game.
	/// </para>
	/// </remarks>
	public interface IInAppPurchaseHandler
	{
		/// <summary>
		/// Delegate invoked after an in-app purchase, received from an ad is finished,
		/// after a call to <see cref="IInAppPurchaseResult.FinishPurchase"/>.
		/// </summary>
		void OnInAppPurchaseFinished(IInAppPurchaseResult result);

		/// <summary>
		/// Specifies whether a purchase received from an ad should be purchased.
		/// </summary>
		/// <returns><c>true</c>, if purchase is valid, <c>false</c> otherwise.</returns>
		/// <param name="sku">A valid SKU (stock-keeping unit).</param>
		bool IsValidPurchase(string sku);

		/// <summary>
		/// Android public key used for verifying in-app purchases. In order to verify, you need
		/// to have previously setup a test product on the Google Play Developer Console, with the
		/// same product ID as the SKU, as explained here:
		/// http://developer.android.com/training/in-app-billing/test-iab-app.html.
		/// </summary>
		string AndroidPublicKey { get; }
	}

	/// <summary>
	/// A wrapper class for the Unity store listener. This provides an abstraction for
	/// developers to provide their own IStoreListener (e.g. without verification logic,
	/// ignoring some purchases) while still receiving all in-app purchases from an ad.
	/// </summary>
	public interface IInAppPurchaseResult
	{
		/// <summary>
		/// Call this method to signal that a purchase is finished being processed.
		/// </summary>
		void FinishPurchase();

		/// <summary>
		/// Gets the product ID being purchased.
		/// </summary>
		string ProductId { get; }
	}
}
