using UnityEngine;
using AppodealAds.Unity.Api;


public class ShowRewardedVideo : MonoBehaviour
{
 

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The button object is deactivated right after the request, so it cannot be pressed twice.
	/// </summary>
	void OnClick () {
		Appodeal.show (Appodeal.REWARDED_VIDEO);
		gameObject.SetActive (false);
	}
}
