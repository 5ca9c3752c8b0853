// Stand-in for Unity: AudioClip, a sound asset. It holds no samples, only its name and length.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float clipLength;

		// Length in seconds; 0 for a clip whose length is not known.
		public float length
		{
			get { return clipLength; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.clipLength = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}
}
