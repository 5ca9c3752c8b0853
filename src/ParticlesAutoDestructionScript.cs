/// <summary>
/// 
/// Add this as a component to any particle system which does not loop
/// and that you want to allow to auto-destroy when the particle
/// system is finished playing.
/// 
/// </summary>

using UnityEngine;


public class ParticlesAutoDestructionScript : MonoBehaviour
{
	private ParticleSystem ps;

	// Use for initialization
	void Start()
	{
		ps = GetComponent<ParticleSystem> ();
	}
	// Update is called once per frame
	void Update()
	{
		// Does nothing when there is no ParticleSystem; a looping system never dies, so it is
		// never destroyed.
		if (ps) {
			if (!ps.IsAlive ()) {
				Destroy (gameObject);
			}
		}
	}
}
