using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Results of LoadAd arrive through events: either a load failure or a loaded custom native
	/// template ad.
	/// </summary>
	public interface IAdLoaderClient
	{
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		/// <summary>
		/// Initiates a request to load an ad.
		/// </summary>
		/// <param name="request">The <see cref="AdRequest" /> to act on.</param>
		void LoadAd (AdRequest request);
	}
}
