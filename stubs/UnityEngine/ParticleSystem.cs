// Stand-in for Unity: ParticleSystem. No particles are simulated, so a system holds none and none is alive.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public int particleCount
		{
			get { return 0; }
		}

		// True while the system emits or has live particles: never here.
		public bool IsAlive()
		{
			return false;
		}
	}
}
