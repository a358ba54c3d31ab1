using UnityEngine;

/// <summary>
/// Transition trigger of the endless road: the player passing it moves a module ahead (or back)
/// and swaps which triggers are live.
/// </summary>
public class road_new : MonoBehaviour {

	public GameObject ModuleChangeZ;
	public float zPositionAdd;
	public GameObject[] activate;
	public GameObject[] deactivate;

	void OnTriggerEnter (Collider other) {
		if (other.tag != "Player")
			return;
		Vector3 p = ModuleChangeZ.transform.position;
		ModuleChangeZ.transform.position = new Vector3(p.x, p.y, p.z + zPositionAdd);
		foreach (GameObject go in activate)
			go.SetActive(true);
		foreach (GameObject go in deactivate)
			go.SetActive(false);
	}
}
