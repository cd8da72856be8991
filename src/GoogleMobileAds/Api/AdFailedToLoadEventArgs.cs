/*
 * Event data carrying a message about why an ad failed to load.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : System.EventArgs
	{
		public string Message{ get; set;}
	}
}
