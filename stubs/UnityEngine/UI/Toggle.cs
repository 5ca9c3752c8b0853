// Stand-in for Unity UI: Toggle. It keeps whether it is on.
namespace UnityEngine.UI
{
	public class Toggle : MonoBehaviour
	{
		bool toggleIsOn;

		public bool isOn
		{
			get { return toggleIsOn; }
			set { toggleIsOn = value; }
		}
	}
}
