// Stand-in for Unity UI: Text. It keeps its text.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		string textValue = "";

		public string text
		{
			get { return textValue; }
			set { textValue = value; }
		}
	}
}
