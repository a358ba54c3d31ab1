using UnityEngine;

/// <summary>
/// Whole seconds played across runs, kept in the pref "timeplayed".
/// </summary>
public class MyRealTimePlayed : MonoBehaviour {

	public static MyRealTimePlayed obj;

	// realtimeSinceStartup up to which time has been counted, shared by every copy so that a level
	// load loses nothing; the fraction past it waits for the next call.
	private static float counted;

	void Awake () {
		obj = this;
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
