// Stand-in for Unity UI: InputField. Nobody types; it keeps its text.
namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		string fieldText = "";

		public string text
		{
			get { return fieldText; }
			set { fieldText = value; }
		}
	}
}
