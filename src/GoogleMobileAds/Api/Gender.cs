namespace GoogleMobileAds.Api
{
	/// <summary>
	/// An enumeration of genders defined by AdMob.
	/// </summary>
	public enum Gender {
		/// <summary>
		/// Unknown is the first value and so the default.
		/// </summary>
		Unknown, Male, Female
	}
}
