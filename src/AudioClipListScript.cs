/*
 * Plays clips from playlist one after another whenever the AudioSource falls silent, each after
 * delayBeforePlay seconds. Update starts at most one PlayWithDelay coroutine at a time, guarded by
 * isPlayed. The coroutine moves each played clip from playlist to played, so no clip repeats until
 * every clip has been heard, after which played is poured back into playlist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class AudioClipListScript : MonoBehaviour
{
    public List<AudioClip> playlist;
    public List<AudioClip> played;

    public float delayBeforePlay;

    [HideInInspector] public float delayBeforeFading;
    [HideInInspector] public float delayFading;

    private AudioSource audioSource;
    private bool isPlayed, isFadingIn, isFadingOut;

    private AudioClip updateClip;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (!audioSource.isPlaying)
        {
            // Runs on every silent frame, including frames where the delay coroutine is still
            // waiting.
            ShufflePlaylist();
            if (!isPlayed)
            {
                isPlayed = true;
                StartCoroutine(PlayWithDelay(delayBeforePlay));
            }
        }
    }

    IEnumerator PlayWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // playlist must hold at least one clip here, since an empty list makes this index throw.
        updateClip = playlist[Random.Range(0, playlist.Count)];
        audioSource.clip = updateClip;
        audioSource.PlayOneShot(updateClip);

        AvoidTwiceSameAudioClip(updateClip);
        isPlayed = false;
    }

    void ShufflePlaylist()
    {
        MyExtensions.Shuffle(playlist);
    }

    void PickRandomClip()
    {
        audioSource.clip = playlist[Random.Range(0, playlist.Count)];
    }

    void AvoidTwiceSameAudioClip(AudioClip clip)
    {
        played.Add(clip);
        // Remove takes out only the first matching entry, so a clip listed twice stays available
        // once.
        playlist.Remove(clip);
        // With three clips, the third play empties playlist and all three move back, so the next
        // pick may repeat the last clip.
        if (playlist.Count == 0)
        {
            foreach (AudioClip audioClip in played)
            {
                playlist.Add(audioClip);
            }
            played.Clear();
            played.TrimExcess();
        }
    }

    void Fading(bool inout)
    {
        if (inout)
        {
            if (audioSource.volume < 1f)
            {
                audioSource.volume += Time.deltaTime / (delayFading + 1);
            }
            else
            {
                isFadingIn = false;
            }
        }
        else
        {
            if (audioSource.volume > 0)
            {
                audioSource.volume -= Time.deltaTime / (delayFading + 1);
            }
            else
            {
                isFadingOut = false;
            }
        }
    }
}
