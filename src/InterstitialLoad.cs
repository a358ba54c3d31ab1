/*
 * Configures and starts the Appodeal ad SDK for interstitial and rewarded-video ads, turning off
 * the location permission check and several networks first.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class InterstitialLoad : MonoBehaviour {
	string appKey = "YOUR_APPODEAL_APP_KEY";

    /// <summary>
    /// Static, so the setup runs only once per app run even when this component starts again in
    /// later scenes.
    /// </summary>
    static bool second = false;

	private void Start ()
	{
		if (second==false)
		{
			Appodeal.confirm(Appodeal.SKIPPABLE_VIDEO);
			Appodeal.disableLocationPermissionCheck();
			Appodeal.disableNetwork("cheetah");
			Appodeal.disableNetwork("amazon_ads");
			Appodeal.disableNetwork("facebook");
			Appodeal.disableNetwork("chartboost");
			Appodeal.disableNetwork("mailru");
			Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
			second = true;
			
		}


		
	}
	
	
}
