// Stand-in for Unity: Screen, a set size (EngineHost.screenWidth/screenHeight); SetResolution records the new size.
namespace UnityEngine
{
	public static class Screen
	{
		// 0 until SetResolution: the set size
		static int s_Width;
		static int s_Height;

		public static int width
		{
			get { return s_Width > 0 ? s_Width : EngineHost.screenWidth; }
		}

		public static int height
		{
			get { return s_Height > 0 ? s_Height : EngineHost.screenHeight; }
		}

		// The player's window takes that size (full screen or not).
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}

		internal static void ResetSize()
		{
			s_Width = 0;
			s_Height = 0;
		}
	}
}
