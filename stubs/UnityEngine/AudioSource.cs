// Stand-in for Unity: AudioSource. Nothing sounds; it keeps its clip and volume, records what it was told to play
// and plays on simulated time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		// Every clip passed to Play (the source's clip) or PlayOneShot, in order; null where there was none.
		public readonly List<AudioClip> playedClips = new List<AudioClip>();

		AudioClip sourceClip;
		float sourceVolume = 1f;
		// Play: until Stop, or until playEnd for a clip with a length. PlayOneShot: until oneShotEnd.
		bool playingUntilStop;
		float playEnd = float.NegativeInfinity;
		float oneShotEnd = float.NegativeInfinity;
		bool oneShotUntilStop;

		public AudioClip clip
		{
			get { return sourceClip; }
			set { sourceClip = value; }
		}

		public float volume
		{
			get { return sourceVolume; }
			set { sourceVolume = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}

		public bool isPlaying
		{
			get { return playingUntilStop || oneShotUntilStop || Time.time < playEnd || Time.time < oneShotEnd; }
		}

		public void Play()
		{
			playedClips.Add(sourceClip);
			playingUntilStop = false;
			playEnd = float.NegativeInfinity;
			if (sourceClip == null)
			{
				return;
			}
			if (sourceClip.length > 0f)
			{
				playEnd = Time.time + sourceClip.length;
			}
			else
			{
				playingUntilStop = true;
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			playedClips.Add(clip);
			if (clip == null)
			{
				return;
			}
			if (clip.length > 0f)
			{
				if (Time.time + clip.length > oneShotEnd)
				{
					oneShotEnd = Time.time + clip.length;
				}
			}
			else
			{
				oneShotUntilStop = true;
			}
		}

		public void Stop()
		{
			playingUntilStop = false;
			oneShotUntilStop = false;
			playEnd = float.NegativeInfinity;
			oneShotEnd = float.NegativeInfinity;
		}
	}
}
