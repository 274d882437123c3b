// Stand-in for the Unity engine: AudioClip, a sound of the project. Nothing is decoded or heard. A
// clip has the length that AudioClip.Create gives it (its samples at its frequency); a blank
// placeholder clip, which Resources.Load and WWW.GetAudioClip give for sound that is not shipped or
// not decoded, has none.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		int m_Samples;
		int m_Frequency;

		AudioClip() { }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, m_Samples = lengthSamples, m_Frequency = frequency };
		}

		// Seconds.
		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
	}
}
