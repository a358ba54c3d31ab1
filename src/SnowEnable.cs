using UnityEngine;

public class SnowEnable : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// Snow is hidden on tracks 1 and 2 and on every test track.
		if(PlayerPrefs.GetInt("track") == 1 || PlayerPrefs.GetInt("track") == 2 || PlayerPrefs.GetInt("testtrack") == 1)
			gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
