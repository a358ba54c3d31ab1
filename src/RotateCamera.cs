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
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch(i).fingerId == fingerId) {
					return i;
				}
			}
			fingerId = -1;
			return -1;
		}
	}

	public void OnPointerDown (PointerEventData eventData) {
		// Only a press by an actual touch starts a drag.
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch(i).fingerId == eventData.pointerId) {
				fingerId = eventData.pointerId;
				return;
			}
		}
	}

	public void OnPointerUp (PointerEventData eventData) {
		fingerId = -1;
	}
}
