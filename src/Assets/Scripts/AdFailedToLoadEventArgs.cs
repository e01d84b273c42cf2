using System;

namespace GoogleMobileAds.Api
{
	// Summary:
	//     An EventArgs class for ad network network failures.
	public class AdFailedToLoadEventArgs : EventArgs
	{
		// Summary:
		//     Initializes a new instance of the GoogleMobileAds.Api.AdFailedToLoadEventArgs
		//     class.
		public AdFailedToLoadEventArgs()
		{
		}
		
		// Summary:
		//     The message associated with the ad network failure.
		public string Message { get; set; }
	}
}
