using UnityEngine;

/// <summary>
/// Shows the point total ("highwayracer_record").
/// </summary>
public class FlatOdometer : MonoBehaviour {

	// Set by whatever changes the total; the next frame shows it.
	public static bool needUpdatePoints;
	public UILabel label;

	void OnEnable () {
		ShowPoints();
	}

	void Update () {
		if (needUpdatePoints)
			ShowPoints();
	}

	void ShowPoints () {
		label.text = PlayerPrefs.GetInt("highwayracer_record").ToString();
		needUpdatePoints = false;
	}
}
