using UnityEngine;

public class TrafficCrash : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnCollisionEnter(Collision collision) {
		// Only a collision with the player crashes the parent traffic car.
		if(collision.gameObject.tag == "Player"){
			GetComponentInParent<trafic>().Crash();
		}
	}
}
