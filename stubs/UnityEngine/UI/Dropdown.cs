// Stand-in for Unity UI: Dropdown. It keeps the index of the chosen option.
namespace UnityEngine.UI
{
	public class Dropdown : MonoBehaviour
	{
		int selectedIndex;

		public int value
		{
			get { return selectedIndex; }
			set { selectedIndex = value; }
		}
	}
}
