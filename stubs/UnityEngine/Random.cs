// Stand-in for Unity: Random, seedable (System.Random based) so that a run repeats.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random(0);

		public static void InitState(int seed)
		{
			s_Random = new System.Random(seed);
		}

		// A float in [0, 1], both ends included.
		public static float value
		{
			get { return s_Random.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
		}

		// min included, max included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min included, max excluded (min when max <= min).
		public static int Range(int min, int max)
		{
			return max > min ? s_Random.Next(min, max) : min;
		}
	}
}
