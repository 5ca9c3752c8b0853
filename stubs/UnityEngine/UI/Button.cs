// Stand-in for Unity UI: Button. Nothing presses it but a caller: onClick.Invoke() is a click.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		readonly ButtonClickedEvent clickedEvent = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return clickedEvent; }
		}
	}
}
