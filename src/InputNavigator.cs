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
			// With nothing selected (or no Selectable there), Tab goes to the first one.
			Selectable _selected = system.currentSelectedGameObject != null ? system.currentSelectedGameObject.GetComponent<Selectable>() : null;
			// Tab follows the down navigation link of the current Selectable.
			Selectable _next = _selected != null ? _selected.FindSelectableOnDown() : null;
			if (_next!=null)
			{
				// An input field also gets a simulated click, so the caret is placed and not just
				// the selection.
				InputField inputfield=_next.GetComponent<InputField>();
				if (inputfield!=null)
					inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret
				
				system.SetSelectedGameObject(_next.gameObject, new BaseEventData(system));
			}
			else system.SetSelectedGameObject(system.firstSelectedGameObject, new BaseEventData(system));
			
		}
	}
}
