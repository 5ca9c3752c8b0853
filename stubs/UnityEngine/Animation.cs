// Stand-in for Unity: Animation, the legacy animation player. No clip runs; it records the clips it was told to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		// The names passed to Play, in order.
		public readonly List<string> playedClips = new List<string>();

		public bool Play(string animation)
		{
			playedClips.Add(animation);
			return true;
		}
	}
}
