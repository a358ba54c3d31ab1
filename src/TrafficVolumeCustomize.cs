/*
 * Ties a slider to the traffic count, a whole number from 3 to 9. The count is saved as
 * trafficvolume and pushed to every track's CreateTraffic.
 */
using UnityEngine;

public class TrafficVolumeCustomize : MonoBehaviour {

	public GameObject trackSelector;
	private int trafficVolume;
	// Use this for initialization
	void Start () {
		trafficVolume = PlayerPrefs.GetInt("trafficvolume", 5);
		trafficVolume = Mathf.Clamp (trafficVolume, 3, 9);
		// Maps the count onto the slider: 3 gives about 0 and 9 gives about 0.857.
		gameObject.GetComponent<UISlider> ().value = trafficVolume / 7f - 0.429f;
		TrafficVolumeChange();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void TrafficVolumeChange(){
		// Reverses the mapping in Start. A slider value of 0.5 gives round(0.929 × 7) = 7, and 1
		// gives 10, which is clamped to 9.
		trafficVolume = Mathf.RoundToInt((gameObject.GetComponent<UISlider>().value + 0.429f) * 7f);
		trafficVolume = Mathf.Clamp(trafficVolume, 3, 9);
		PlayerPrefs.SetInt("trafficvolume", trafficVolume);
		for(int i = 0; i < trackSelector.GetComponent<tracks> ().track.Length; i++){
			trackSelector.GetComponent<tracks> ().track[i].trafficGO.GetComponent<CreateTraffic> ().trafficNumber = trafficVolume;
		}
	}
}
