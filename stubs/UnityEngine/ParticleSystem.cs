// Stand-in for Unity: ParticleSystem. No particles are simulated: a system holds the live particles the host says it
// has (none unless set), and is alive while it has any.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		int liveParticles;

		public int particleCount
		{
			get { return liveParticles; }
		}

		// True while the system emits or has live particles.
		public bool IsAlive()
		{
			return liveParticles > 0;
		}

		// The host's side: how many particles the system has alive now.
		public void SetParticleCount(int count)
		{
			liveParticles = count;
		}
	}
}
