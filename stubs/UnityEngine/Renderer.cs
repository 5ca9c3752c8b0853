// Stand-in for Unity: Renderer and its kinds. Nothing is drawn, so no renderer is ever visible; they keep their
// settings.
namespace UnityEngine
{
	public class Renderer : Component
	{
		bool rendererEnabled = true;

		public bool enabled
		{
			get { return rendererEnabled; }
			set { rendererEnabled = value; }
		}

		// Seen by a camera: never, as nothing renders.
		public bool isVisible
		{
			get { return false; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		Sprite rendererSprite;
		Color rendererColor = new Color(1f, 1f, 1f, 1f);

		public Sprite sprite
		{
			get { return rendererSprite; }
			set { rendererSprite = value; }
		}

		public Color color
		{
			get { return rendererColor; }
			set { rendererColor = value; }
		}
	}
}
