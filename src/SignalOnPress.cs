using UnityEngine;
using UnityEngine.EventSystems;

public class SignalOnPress : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
	public static bool signaling;
	public void OnPointerDown(PointerEventData eventData)
	{
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
	}
	
}
