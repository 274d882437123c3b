// Stand-in for the Unity engine: ParticleSystem. Nothing is emitted or drawn; a system plays on the
// player loop for its duration plus its particles' lifetime (unless it loops) and then is stopped.
// As in the engine it starts when its GameObject becomes active (play on awake), stops and clears
// when the GameObject goes inactive, and comes with a ParticleSystemRenderer. The defaults are the
// engine's (5 s duration, 5 s lifetime), except that a system does not loop: the effects that the
// game waits on end by themselves.
using System;

namespace UnityEngine
{
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		[SerializeField] float m_Duration = 5f;
		[SerializeField] float m_StartLifetime = 5f;
		[SerializeField] bool m_PlayOnAwake = true;
		[SerializeField] Color m_StartColor = Color.white;
		[NonSerialized] bool m_Playing;
		[NonSerialized] float m_Time;
		[NonSerialized] bool m_Ticking;

		public MainModule main { get { return new MainModule(this); } }

		public bool isStopped { get { return !m_Playing; } }

		// Stops at once and clears what was emitted.
		public void Stop()
		{
			m_Playing = false;
			m_Time = 0f;
		}

		void Play()
		{
			if (m_Playing) return;
			m_Playing = true;
			m_Time = 0f;
			if (m_Ticking) return;
			m_Ticking = true;
			Operations.EachFrame(Tick);
		}

		bool Tick()
		{
			if (m_Destroyed || !m_Playing)
			{
				m_Ticking = false;
				return true;
			}
			m_Time += Time.deltaTime;
			if (m_Time >= m_Duration + m_StartLifetime) Stop();
			return false;
		}

		internal override void OnBecameActive()
		{
			if (m_PlayOnAwake) Play();
		}

		internal override void OnBecameInactive() { Stop(); }

		// The main settings, written through to the system as in the engine.
		public struct MainModule
		{
			readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system) { m_System = system; }

			public MinMaxGradient startColor
			{
				get { return new MinMaxGradient(m_System.m_StartColor); }
				set { m_System.m_StartColor = value.color; }
			}
		}

		public struct MinMaxGradient
		{
			public MinMaxGradient(Color color) { this.color = color; }

			public Color color { get; set; }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}
	}
}
