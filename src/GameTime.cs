using UnityEngine;

public class GameTime : MonoBehaviour {

	// Seconds into the day cycle.
	public float _timeOfDay;
	public float dayCycleInMinutes = 15;
	public string oclockstring;

	void Update () {
		float daySeconds = dayCycleInMinutes * 60;
		_timeOfDay = (_timeOfDay + Time.deltaTime) % daySeconds;
		// Hours and whole minutes of a 24-hour day, as TrackTimeCustomize shows them on its label.
		float oclock = _timeOfDay / daySeconds * 24;
		float hours = Mathf.Floor(oclock);
		float minutes = Mathf.Floor((oclock - hours) * 60);
		oclockstring = hours.ToString("00") + ":" + minutes.ToString("00");
	}
}
