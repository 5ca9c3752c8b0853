/*
 * Plays sounds as the particle system on this object gains or loses particles, comparing each
 * frame's particle count with the count stored the frame before. A drop plays the death clip and a
 * rise plays the birth clip, unless a RandomSoundScript is present; then it plays one of its own
 * clips, and only while the AudioSource is silent. Otherwise a clip from OnBirthSoundtab plays
 * once per run of rising frames.
 */
using UnityEngine;

public class SoundParticleScript : MonoBehaviour {

    public AudioClip OnBirthSound;
    public AudioClip OnDeathSound;
    public AudioClip[] OnBirthSoundtab;

    int _numberOfParticles;

    bool isExploding;

    void Update()
    {
        // With nothing to play, the count is not recorded either.
        if (!OnBirthSound && !OnDeathSound && OnBirthSoundtab.Length == 0)
            return;

        int currentCount = gameObject.GetComponent<ParticleSystem>().particleCount;

        if (OnDeathSound && currentCount < _numberOfParticles)
        {
            if (gameObject.GetComponent<RandomSoundScript>())
            {
                if (!gameObject.GetComponent<AudioSource>().isPlaying)
                gameObject.GetComponent<RandomSoundScript>().PlaySound();
            }
            else
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(OnDeathSound);
            }
        }
        else if (OnBirthSound && currentCount > _numberOfParticles)
        {
            if (gameObject.GetComponent<RandomSoundScript>())
            {
                if (!gameObject.GetComponent<AudioSource>().isPlaying)
                gameObject.GetComponent<RandomSoundScript>().PlaySound();
            }
            else
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(OnBirthSound);
            }
        }
        else if (OnBirthSoundtab.Length > 0)
        {
            if (currentCount > _numberOfParticles)
            {
                // The latch means counts of 0, 12, 20, 20, 30 play at 12, stay silent at 20, clear
                // on the equal frame and play again at 30.
                if (!isExploding)
                {
                    isExploding = true;
                    gameObject.GetComponent<AudioSource>().PlayOneShot(OnBirthSoundtab[Random.Range(0,OnBirthSoundtab.Length)]);
                }
            }
            else
            {
                isExploding = false;
            }
        }

        _numberOfParticles = currentCount;
    }
}
