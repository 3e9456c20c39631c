/*
 * Declares the interstitial client calls: create by unit ID, load, check readiness, show, destroy,
 * and set in-app purchase parameters.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);
		void LoadAd(AdRequest request);
		bool IsLoaded();
		void ShowInterstitial();
		void DestroyInterstitial();

		void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
	}
}
