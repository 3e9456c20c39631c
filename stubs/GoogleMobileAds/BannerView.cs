// Stand-in for the mobile ad service (not the real one): no ad service is here, so a banner only says so.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		/// <summary>Prints that no ad service is here; nothing is shown.</summary>
		public void LoadAd(AdRequest request)
		{
			Debug.Log("BannerView " + adUnitId + " at " + position + ": no ad service here, no banner loaded");
		}
	}
}
