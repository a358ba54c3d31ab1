/*
 * Holds the selected car controller's geardowngui flag true while this UI element is pressed and
 * false once it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GearDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public selectedgamecar selectedGameCar;

    public void OnPointerDown(PointerEventData eventData)
    {
        selectedGameCar.mobilecarcontroller.geardowngui = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        selectedGameCar.mobilecarcontroller.geardowngui = false;
    }
}
