/*
 * Holding this UI element sets throttlengui on the selected car's mobilecarcontroller, and
 * releasing it clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Throttle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public selectedgamecar selectedGameCar;

	public void OnPointerDown (PointerEventData eventData) {
		selectedGameCar.mobilecarcontroller.throttlengui = true;
    }
     
    public void OnPointerUp (PointerEventData eventData) {
		selectedGameCar.mobilecarcontroller.throttlengui = false;
    }
}
