using UnityEngine;

/// <summary>
/// On the cars' parent. The selected car is looked up on every read, so it is right whatever
/// the script order.
/// </summary>
public class selectedgamecar : MonoBehaviour {

	// Metres driven by the selected car; ConvertDistanceToRecord banks and resets it.
	public float distance;

	private GameObject lastCar;
	private Vector3 lastPosition;

	// The active child that carries a MobileCarController; null when there is none.
	public GameObject selectedCar {
		get {
			for (int i = 0; i < transform.childCount; i++) {
				GameObject child = transform.GetChild(i).gameObject;
				if (child.activeSelf && child.GetComponent<MobileCarController>() != null)
					return child;
			}
			return null;
		}
	}

	public MobileCarController mobilecarcontroller {
		get {
			GameObject car = selectedCar;
			return car != null ? car.GetComponent<MobileCarController>() : null;
		}
	}

	void Update () {
		GameObject car = selectedCar;
		// Measured within the cars' parent, which the road setup moves as a whole; a newly
		// selected car only sets the reference point.
		if (car != null && car == lastCar)
			distance += Vector3.Distance(car.transform.localPosition, lastPosition);
		lastCar = car;
		if (car != null)
			lastPosition = car.transform.localPosition;
	}
}
