/*
 * Holds the selected car controller's gearupgui flag true while this UI element is pressed and
 * false once it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GearUp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public selectedgamecar selectedGameCar;

    public void OnPointerDown(PointerEventData eventData)
    {
        selectedGameCar.mobilecarcontroller.gearupgui = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        selectedGameCar.mobilecarcontroller.gearupgui = false;
    }
}
