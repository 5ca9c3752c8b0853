/*
 * Plays the clip matching soundSelection through this object's AudioSource whenever SetButtonSound
 * is called.
 */
using UnityEngine;

public class AudioButtonSoundsScript : MonoBehaviour
{
    public ButtonSounds soundSelection;
    public AudioClip touchButtonOkSound;
    public AudioClip touchButtonNopeSound;
    public AudioClip touchCollectionButtonSound;
    AudioSource audioSource;
    public enum ButtonSounds
    {
        OK,
        NOPE,
        COLLECTION,
        /// <summary>
        /// Default has no case in SetButtonSound, so it plays nothing.
        /// </summary>
        Default
    }

    void Awake()
    {
        // GetComponent returns null here when the object has no AudioSource, and SetButtonSound
        // then has nothing to play through.
        audioSource = GetComponent<AudioSource>();
    }

    public void SetButtonSound()
    {
        switch (soundSelection)
        {

            case ButtonSounds.OK:
                // PlayOneShot lets rapid presses overlap instead of restarting one clip.
                audioSource.PlayOneShot(touchButtonOkSound);
                break;
            case ButtonSounds.NOPE:
                audioSource.PlayOneShot(touchButtonNopeSound);
                break;
            case ButtonSounds.COLLECTION:
                audioSource.PlayOneShot(touchCollectionButtonSound);
                break;
        }
    }
}
