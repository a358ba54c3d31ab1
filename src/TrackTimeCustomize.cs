/*
 * Links a slider to the starting time of day. Slider values 0 to 1 map to GameTime._timeOfDay
 * values 0 to 900, saved in PlayerPrefs as gametime, and the label shows that time as an HH:MM
 * clock. Start loads the saved time into GameTime and positions the slider, and TimeChange works
 * the other way when the slider moves.
 */
using UnityEngine;

public class TrackTimeCustomize : MonoBehaviour {

	public GameObject gameTime;
	public GameObject timeLable;

	private float _dayCycleInSeconds;
	private float _timeOfDay;

   	private const float Second = 1;
    private const float Minute = 60.0f;
    private const float Hour = 3600.0f;
    private const float Day = Hour * 24;
	
	private string oclockstring;
	private float oclock;
	private float oclockhours;
	private float oclockminutes;
	
	private float dayCycleInMinutes = 1;

	// Use this for initialization
	void Start () {
		gameTime.GetComponent<GameTime> ()._timeOfDay = PlayerPrefs.GetFloat ("gametime", 450);
		_timeOfDay = gameTime.GetComponent<GameTime> ()._timeOfDay;
		dayCycleInMinutes = gameTime.GetComponent<GameTime> ().dayCycleInMinutes;
		_dayCycleInSeconds = (dayCycleInMinutes * Minute);
		// Converts seconds into the day cycle to hours. With a dayCycleInMinutes of 15 the cycle
		// is 900 seconds, so the default 450 gives 12.0 and shows 12:00, and 225 gives 6.0 and
		// shows 06:00.
		oclock = (_timeOfDay / _dayCycleInSeconds * 24);
		oclockhours = Mathf.Floor (oclock);
		// The fraction of an hour becomes whole minutes, cut off rather than rounded.
		oclockminutes = ((oclock - oclockhours) * Minute / 100);
		oclockminutes = Mathf.Floor (oclockminutes * 100);
		
		// Any part below 10 gets a leading zero, so hours and minutes each show two digits.
		if (oclockhours < 10 && oclockminutes < 10) {
			oclockstring = "0" + oclockhours + ":0" + oclockminutes;
		} else if (oclockhours < 10 && oclockminutes >= 10) {
			oclockstring = "0" + oclockhours + ":" + oclockminutes;
		} else if (oclockhours >= 10 && oclockminutes < 10) {
			oclockstring = oclockhours + ":0" + oclockminutes;
		} else {
			oclockstring = oclockhours + ":" + oclockminutes;
		}
		
		timeLable.GetComponent<UILabel> ().text = oclockstring;
		
		// The slider range is fixed at 900 seconds, whatever dayCycleInMinutes is.
		gameObject.GetComponent<UISlider> ().value = _timeOfDay / 900f;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void TimeChange(){
		// The new value is saved first and then read back, so GameTime and PlayerPrefs hold the
		// same time.
		PlayerPrefs.SetFloat("gametime", gameObject.GetComponent<UISlider>().value * 900f);
		gameTime.GetComponent<GameTime> ()._timeOfDay = PlayerPrefs.GetFloat ("gametime", 450);
		_timeOfDay = gameTime.GetComponent<GameTime> ()._timeOfDay;
		dayCycleInMinutes = gameTime.GetComponent<GameTime> ().dayCycleInMinutes;
		_dayCycleInSeconds = (dayCycleInMinutes * Minute);
		oclock = (_timeOfDay / _dayCycleInSeconds * 24);
		oclockhours = Mathf.Floor (oclock);
		oclockminutes = ((oclock - oclockhours) * Minute / 100);
		oclockminutes = Mathf.Floor (oclockminutes * 100);
		
		if (oclockhours < 10 && oclockminutes < 10) {
			oclockstring = "0" + oclockhours + ":0" + oclockminutes;
		} else if (oclockhours < 10 && oclockminutes >= 10) {
			oclockstring = "0" + oclockhours + ":" + oclockminutes;
		} else if (oclockhours >= 10 && oclockminutes < 10) {
			oclockstring = oclockhours + ":0" + oclockminutes;
		} else {
			oclockstring = oclockhours + ":" + oclockminutes;
		}
		timeLable.GetComponent<UILabel> ().text = oclockstring;
	}
}
