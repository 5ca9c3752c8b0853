// Stand-in for Unity: Sprite, a part of a texture to draw.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Texture2D spriteTexture;
		Rect spriteRect;

		public Texture2D texture
		{
			get { return spriteTexture; }
		}

		public Rect rect
		{
			get { return spriteRect; }
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.spriteTexture = texture;
			sprite.spriteRect = rect;
			return sprite;
		}
	}
}
