// Stand-in for UnityEngine.EventSystems' EventSystem (not Unity's code): the first finger (pointer 0) is over a UI
// object in the frame that Host.Click presses it; the touch lifts as that frame ends, and the object's Button
// then clicks, if it is still there.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current;
		internal static GameObject pressed;

		void OnEnable() { current = this; }

		public bool IsPointerOverGameObject(int pointerId) { return pointerId == 0 && pressed != null; }

		internal static void Lift()
		{
			Button button = pressed ? pressed.GetComponent<Button>() : null;
			pressed = null;
			if (button && button.interactable) button.onClick.Invoke();
		}
	}
}
