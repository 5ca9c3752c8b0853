// Stand-in for Unity: Time, the simulated time of EngineHost's player loop.
namespace UnityEngine
{
	public static class Time
	{
		// Seconds since EngineHost.Reset, scaled by timeScale, at the start of this frame.
		public static float time
		{
			get { return (float)EngineHost.s_Time; }
		}

		public static float deltaTime
		{
			get { return EngineHost.frameTime * EngineHost.s_TimeScale; }
		}

		public static float timeScale
		{
			get { return EngineHost.s_TimeScale; }
			set { EngineHost.s_TimeScale = value; }
		}

		public static int frameCount
		{
			get { return EngineHost.s_FrameCount; }
		}
	}
}
