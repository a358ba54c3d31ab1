using UnityEngine;

public class SettingsButton : MonoBehaviour {
public SelectedButtonInt parent;
	public string prefName;
	public int value;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Stores the chosen value and asks the parent to refresh the button states on the next frame.
	/// </summary>
	void OnClick(){
		PlayerPrefs.SetInt(prefName, value);
		parent.repeat=true;
	}
}
