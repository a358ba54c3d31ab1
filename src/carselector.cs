using UnityEngine;

public class carselector : MonoBehaviour {

	[System.Serializable]
	public class MenuCar {
		public GameObject gameCar;
		public GameObject dashboard;
	}
	public MenuCar[] menuCars;

	// Public so SynchronizationManager can refresh the menu after loading a cloud save.
	public void OnEnable () {
		int selected = PlayerPrefs.GetInt("selectedcar");
		for (int i = 0; i < menuCars.Length; i++)
			menuCars[i].gameCar.SetActive(i == selected);
	}
}
