/*
 * Opens the Everyplay view at the configured path.
 */
using UnityEngine;

public class ShowEveryplay : MonoBehaviour {
	public string path;
	public void ShowEveryplayWithPath () {
		Everyplay.ShowWithPath(path);
	}
}
