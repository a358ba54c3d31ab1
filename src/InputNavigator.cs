using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class InputNavigator : MonoBehaviour {
	private EventSystem system;
	// Use this for initialization
	void Start () {
		system=EventSystem.current;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			Selectable _next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
			if (_next!=null)
			{
				InputField inputfield=_next.GetComponent<InputField>();
				if (inputfield!=null)
					inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret
				
				system.SetSelectedGameObject(_next.gameObject, new BaseEventData(system));
			}
			else system.SetSelectedGameObject(system.firstSelectedGameObject, new BaseEventData(system));
			
		}
	}
}
