/*
 * Holding this UI element sets steer to 1 on the selected car's mobilecarcontroller, and releasing
 * it sets steer back to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TurnRight : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public selectedgamecar selectedGameCar;

	public void OnPointerDown (PointerEventData eventData) {
		selectedGameCar.mobilecarcontroller.steer = 1;
    }
     
    public void OnPointerUp (PointerEventData eventData) {
		selectedGameCar.mobilecarcontroller.steer = 0;
    }
}
