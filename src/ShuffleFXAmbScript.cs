/*
 * Plays random ambient clips at random intervals, without repeating one until all have played.
 * When isPlaying is false, Update plays a clip and schedules WaitingForNextSound, which clears the
 * flag again after a time between timeShuffleMin and timeShuffleMax seconds. LaunchSounds starts
 * the cycle after a first random delay, StopSounds halts it, and ResetPlaylist returns every
 * played clip to playlist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ShuffleFXAmbScript : MonoBehaviour
{
    public float timeFirstMin, timeFirstMax;

    public float timeShuffleMin, timeShuffleMax;

    public List<AudioClip> playlist;
    public List<AudioClip> played;

    private AudioSource audioSource;

    public bool startAtPlay;

    [HideInInspector] public bool isPlaying = true;

    private AudioClip updateClip;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // startAtPlay clears the flag so the first Update plays at once; otherwise nothing plays
        // until LaunchSounds is run as a coroutine.
        if (startAtPlay) isPlaying = false;
        else isPlaying = true;
    }

    void Update()
    {
        if (!isPlaying)
        {
            isPlaying = true;
            // The interval counts from the start of this clip, not its end, so a clip longer than
            // the interval overlaps the next one.
            StartCoroutine(WaitingForNextSound(Random.Range(timeShuffleMin, timeShuffleMax)));
            ShufflePlaylist();

            updateClip = playlist[Random.Range(0, playlist.Count)];
            audioSource.PlayOneShot(updateClip);

            AvoidTwiceSameAudioClip(updateClip);
        }
    }

    void ShufflePlaylist()
    {
        MyExtensions.Shuffle(playlist);
    }

    void AvoidTwiceSameAudioClip(AudioClip clip)
    {
        played.Add(clip);
        playlist.Remove(clip);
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

    IEnumerator WaitingForNextSound(float time)
    {
        yield return new WaitForSeconds(time);

        isPlaying = false;
    }

    public IEnumerator LaunchSounds()
    {
        yield return new WaitForSeconds(Random.Range(timeFirstMin, timeFirstMax));

        isPlaying = false;
    }

    public void StopSounds()
    {
        StopAllCoroutines();
        // Setting the flag to true keeps Update idle until LaunchSounds clears it.
        isPlaying = true;
    }

    public void ResetPlaylist()
    {
        foreach (AudioClip audioClip in played)
        {
            playlist.Add(audioClip);
        }

        played.Clear();
        played.TrimExcess();
    }
}
