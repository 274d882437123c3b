// Stand-in for the Unity engine: AudioSource, the component that plays an AudioClip. Nothing is
// heard. A clip that plays runs on the player loop, in real time as sound does, for its length
// (after the delay that PlayDelayed gives) and then stops: isPlaying turns false, as in the engine.
// A looping clip plays until it is stopped, its time going round; one of no length stays at 0.
// Without a clip, or on a disabled source, nothing plays. The volume, mute and loop settings are
// kept as the code sets them.
using System;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip = null;
		[SerializeField] float m_Volume = 1f;
		[NonSerialized] bool m_Playing;
		[NonSerialized] bool m_Ticking;
		[NonSerialized] float m_Time;
		[NonSerialized] float m_Delay;
		[NonSerialized] float m_LastRealtime;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool mute { get; set; }

		public bool loop { get; set; }

		// The playing position, in seconds.
		public float time
		{
			get { return m_Time; }
			set { m_Time = m_Clip == null ? 0f : Math.Max(0f, Math.Min(value, m_Clip.length)); }
		}

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { PlayDelayed(0f); }

		public void PlayDelayed(float delay)
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			if (m_Clip == null) return;
			if (m_Playing) m_Time = 0f;
			m_Playing = true;
			m_Delay = Math.Max(0f, delay);
			m_LastRealtime = Time.realtimeSinceStartup;
			if (!m_Ticking)
			{
				m_Ticking = true;
				Operations.EachFrame(Tick);
			}
		}

		public void Stop()
		{
			m_Playing = false;
			m_Time = 0f;
			m_Delay = 0f;
		}

		bool Tick()
		{
			if (m_Destroyed || !m_Playing || m_Clip == null)
			{
				m_Playing = false;
				m_Ticking = false;
				return true;
			}
			float elapsed = Time.realtimeSinceStartup - m_LastRealtime;
			m_LastRealtime = Time.realtimeSinceStartup;
			if (m_Delay > 0f)
			{
				m_Delay -= elapsed;
				if (m_Delay > 0f) return false;
				elapsed = -m_Delay;
				m_Delay = 0f;
			}
			float length = m_Clip.length;
			m_Time += elapsed;
			if (m_Time < length) return false;
			if (loop)
			{
				m_Time = length > 0f ? m_Time % length : 0f;
				return false;
			}
			Stop();
			m_Ticking = false;
			return true;
		}

		internal override void OnBecameInactive() { Stop(); }

		internal override void EnabledChanged(bool nowEnabled)
		{
			if (!nowEnabled) Stop();
		}
	}
}
