/*
 * Plays one randomly chosen clip through this object's AudioSource.
 */
using UnityEngine;

public class RandomSoundScript : MonoBehaviour {

	public AudioClip[] sounds;
	
	AudioSource audioSource;

	void Awake()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
	}

	public void PlaySound()
	{
		// The integer Random.Range excludes its upper bound, so the index is always within sounds.
		audioSource.PlayOneShot(sounds[Random.Range(0,sounds.Length)]);
	}
}
