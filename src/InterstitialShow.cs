/*
 * Keeps a single persistent instance that shows an interstitial ad on request unless the adsfree
 * preference is set.
 */
using AppodealAds.Unity.Api;
using UnityEngine;

public class InterstitialShow : MonoBehaviour {
	public static InterstitialShow obj;
	
	public bool showing;
	void Awake() {
		// A later copy destroys itself, so obj stays the first instance.
		if (obj != null) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		obj = this;
	}
	
	public void ShowAd () {
		showing = true;
		// A missing adsfree key reads 0, so ads show by default.
		if (PlayerPrefs.GetInt("adsfree")==0){
			if (Appodeal.isLoaded(Appodeal.INTERSTITIAL)) {
			
				Appodeal.show(Appodeal.INTERSTITIAL);
			} else {
				showing = false;
			}
		}else{
			showing=false;
		}
	}


}
