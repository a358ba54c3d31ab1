/*
 * Plays the last Everyplay recording after tagging it with the selected car's distance, rounded to
 * a whole-number score.
 */
using UnityEngine;
using System;

public class ShowReplay : MonoBehaviour {
	public selectedgamecar selectedGameCar;
	private float scores;
	public void Show () {
		scores = (float)Math.Round (selectedGameCar.distance);
		Everyplay.SetMetadata("score", scores);
		Everyplay.PlayLastRecording ();
	}

}
