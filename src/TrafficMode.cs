/*
 * Selecting traffic mode clears testtrack, so StartGame loads a regular track.
 */
using UnityEngine;

public class TrafficMode : MonoBehaviour {

	public void SelectTrafficMode () 
	{
		PlayerPrefs.SetInt("testtrack", 0);
	}
}
