// Stand-in for Unity's UI and event system (UnityEngine.EventSystems, UnityEngine.UI): pointer
// events as the host sends them, selection (deselecting an input field unfocuses it), and
// navigation down to the nearest Selectable below.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public int pointerId;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject firstSelectedGameObject;
		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable()
		{
			current = this;
			currentSelectedGameObject = firstSelectedGameObject;
		}

		// The object that loses the selection is deselected.
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (currentSelectedGameObject != null && currentSelectedGameObject != selected) currentSelectedGameObject.SendMessage("OnDeselect", pointer);
			currentSelectedGameObject = selected;
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Selectable : MonoBehaviour
	{
		// The nearest active Selectable whose position is lower than this one's.
		public Selectable FindSelectableOnDown()
		{
			Selectable best = null;
			foreach (GameObject g in GameObject.scene)
			{
				Selectable s = g.GetComponent<Selectable>();
				if (s == null || s == this || !g.activeInHierarchy || g.transform.position.y >= transform.position.y) continue;
				if (best == null || Vector3.Distance(s.transform.position, transform.position) < Vector3.Distance(best.transform.position, transform.position)) best = s;
			}
			return best;
		}
	}

	public class InputField : Selectable
	{
		public bool isFocused { get; private set; }
		public void OnPointerClick(PointerEventData eventData) { isFocused = true; }
		public void OnDeselect(BaseEventData eventData) { isFocused = false; }
	}
}
