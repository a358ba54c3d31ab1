/*
 * Switches to the secret menu when the slider reaches exactly 1, and resets the slider to 0
 * whenever this component is disabled.
 */
using UnityEngine;

public class SecretMenu : MonoBehaviour {

	public UISlider slider;
	public GameObject secretMenu;
	public GameObject currentMenu;

	public void CheckValue () {

		if (slider.value==1){
			secretMenu.SetActive(true);
			currentMenu.SetActive(false);
		}
	}
	void OnDisable(){
		slider.value =0;
	}
}
