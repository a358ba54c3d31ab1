/*
 * Lists the selectable tracks, each a track root with its traffic object.
 */
using UnityEngine;

public class tracks : MonoBehaviour {

	[System.Serializable]
	public class Track {
		public GameObject trackGO;
		public GameObject trafficGO;
	}
	public Track[] track;
}
