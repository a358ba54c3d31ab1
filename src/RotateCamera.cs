using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The camera drag panel. CarCameraScript reads the touch through Input.GetTouch(idTouch).
/// </summary>
public class RotateCamera : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	// The finger that pressed the panel; -1 while none drags.
	static int fingerId = -1;

	public static bool existTouch {
		get { return idTouch >= 0; }
	}

	// The index of the pressing finger's touch in this frame's Input.touches, which shift when
	// another finger lifts; once that finger no longer touches, the drag is over and this is -1.
	public static int idTouch {
		get {
			int index = TouchIndex(fingerId);
			if (index < 0) {
				fingerId = -1;
			}
			return index;
		}
	}

	// The index of the finger's touch in this frame's Input.touches, -1 when it doesn't touch.
	static int TouchIndex (int finger) {
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch(i).fingerId == finger) {
				return i;
			}
		}
		return -1;
	}

	public void OnPointerDown (PointerEventData eventData) {
		// Only a press by an actual touch starts a drag.
		if (TouchIndex(eventData.pointerId) >= 0) {
			fingerId = eventData.pointerId;
		}
	}

	public void OnPointerUp (PointerEventData eventData) {
		fingerId = -1;
	}
}
