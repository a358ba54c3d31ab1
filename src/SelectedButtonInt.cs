/*
 * Marks the saved choice by disabling the button whose index is stored under prefsName and
 * enabling all the others.
 */
using UnityEngine;

public class SelectedButtonInt : MonoBehaviour {
	public string prefsName;
	public GameObject[] buttons;
	[HideInInspector]
	public bool repeat;
	void OnEnable(){
		for (int i=0;i<=buttons.Length-1;i++)
		{
			buttons[i].GetComponent<UIButton>().isEnabled=true;
		}
		// The stored int must be a valid index into buttons; a missing key selects button 0.
		buttons[PlayerPrefs.GetInt(prefsName)].GetComponent<UIButton>().isEnabled=false;
	}
	// Update is called once per frame
	void Update () {
		// SettingsButton sets this after saving a choice, so the buttons refresh once on the next
		// frame.
		if(repeat==true){
			OnEnable();
			repeat=false;
		}
	}
}
