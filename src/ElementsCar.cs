using UnityEngine;

// The lights of one traffic car body, switched by trafic.
public class ElementsCar : MonoBehaviour {

	public GameObject stopSignals;
	public GameObject turnSignalLeft;
	public GameObject turnSignalRight;
}
