/*
 * Holds a static flag true while a pointer is pressed on this object; every instance shares the
 * same flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SignalOnPress : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
	public static bool signaling;
	public void OnPointerDown(PointerEventData eventData)
	{
		signaling = true;
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		signaling = false;
	}
	
}
