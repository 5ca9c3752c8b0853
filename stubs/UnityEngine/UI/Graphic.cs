// Stand-in for Unity UI: Graphic, the base of the drawn UI elements. Nothing is drawn; it keeps its colour.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		Color graphicColor = new Color(1f, 1f, 1f, 1f);

		public Color color
		{
			get { return graphicColor; }
			set { graphicColor = value; }
		}
	}
}
