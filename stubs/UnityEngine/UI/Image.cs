// Stand-in for Unity UI: Image. It keeps its sprite.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		Sprite imageSprite;

		public Sprite sprite
		{
			get { return imageSprite; }
			set { imageSprite = value; }
		}
	}
}
