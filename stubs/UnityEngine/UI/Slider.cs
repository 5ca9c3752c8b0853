// Stand-in for Unity UI: Slider. It keeps its value.
namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		float sliderValue;

		public float value
		{
			get { return sliderValue; }
			set { sliderValue = value; }
		}
	}
}
