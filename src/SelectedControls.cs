using UnityEngine;

public class SelectedControls : MonoBehaviour {
	public GameObject transmission;
	// Use this for initialization
	void Start () {
		// Only the value 1 hides the transmission. An unset pref or any other value shows it.
		if (PlayerPrefs.GetInt("controls")==1)
		{
			transmission.SetActive(false);
		}else
		{
			transmission.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
