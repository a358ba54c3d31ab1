/*
 * Switches a traffic object between three detail levels based on distance, which is set from
 * outside. The showed flags make the SetActive calls happen only when the distance moves into a
 * different band.
 */
using UnityEngine;

public class TrafficLods : MonoBehaviour {
	
	[HideInInspector]
	public float distance;
	public float lod1distance = 50f;
	public float lod2distance = 100f;
	
	public GameObject lod0;
	public GameObject lod1;
	public GameObject lod2;
	
	private bool lod0showed;
	private bool lod1showed;
	private bool lod2showed;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(distance < lod1distance && !lod0showed){
			lod0.SetActive(true);
			lod1.SetActive(false);
			lod2.SetActive(false);
			lod0showed = true;
			lod1showed = false;
			lod2showed = false;
		}
		// With the default thresholds, a distance of 70 shows lod1. At exactly 50 or 100 no branch
		// matches, so the current level stays.
		if(distance > lod1distance && distance < lod2distance && !lod1showed){
			lod0.SetActive(false);
			lod1.SetActive(true);
			lod2.SetActive(false);
			lod0showed = false;
			lod1showed = true;
			lod2showed = false;
		}
		if(distance > lod2distance && !lod2showed){
			lod0.SetActive(false);
			lod1.SetActive(false);
			lod2.SetActive(true);
			lod0showed = false;
			lod1showed = false;
			lod2showed = true;
		}
		
	}
}
