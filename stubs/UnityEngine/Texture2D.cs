// Stand-in for Unity: Texture and Texture2D. Nothing renders, so a texture is a blank image of its size.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int textureWidth;
		internal int textureHeight;

		public int width
		{
			get { return textureWidth; }
		}

		public int height
		{
			get { return textureHeight; }
		}
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			textureWidth = width;
			textureHeight = height;
		}

		// Copies screen pixels into the texture: the screen is blank, so the texture stays blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		// Uploads the pixels to the graphics card: there is none.
		public void Apply()
		{
		}
	}
}
