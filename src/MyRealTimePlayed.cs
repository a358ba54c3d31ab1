using UnityEngine;

/// <summary>
/// Whole seconds played across runs, kept in the pref "timeplayed".
/// </summary>
public class MyRealTimePlayed : MonoBehaviour {

	public static MyRealTimePlayed obj;

	// realtimeSinceStartup up to which time has been counted; the fraction past it waits for the next call.
	private float counted;

	void Awake () {
		obj = this;
		counted = Time.realtimeSinceStartup;
	}

	public int GetTimePlayedAndUpdatePPrefs () {
		int seconds = (int)(Time.realtimeSinceStartup - counted);
		counted += seconds;
		int total = PlayerPrefs.GetInt("timeplayed") + seconds;
		PlayerPrefs.SetInt("timeplayed", total);
		return total;
	}

	public void SetTimePlayed (int seconds) {
		PlayerPrefs.SetInt("timeplayed", seconds);
	}
}
