using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The camera drag panel. CarCameraScript reads the touch through Input.GetTouch(idTouch).
/// </summary>
public class RotateCamera : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public static bool existTouch;
	public static int idTouch;

	public void OnPointerDown (PointerEventData eventData) {
		// Only a press by an actual touch counts, so idTouch is always a valid index.
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch(i).fingerId == eventData.pointerId) {
				idTouch = i;
				existTouch = true;
				return;
			}
		}
	}

	public void OnPointerUp (PointerEventData eventData) {
		existTouch = false;
	}
}
