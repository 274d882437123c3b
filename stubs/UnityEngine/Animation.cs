// Stand-in for the Unity engine: the legacy Animation component, its AnimationStates and
// AnimationClip. Nothing moves; a clip that plays runs on the player loop for its length and then
// stops (IsPlaying turns false), as in the engine. Playing a clip that the component lacks logs the
// engine's warning and does nothing, except on a placeholder prefab: there the asked clip is made
// blank (length 0), as the prefab would have had it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		[SerializeField] AnimationClip m_Clip = null;   // the default clip, as the prefab sets it
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] bool m_PlayAutomatically = true;
		[NonSerialized] Dictionary<string, AnimationState> m_States;
		[NonSerialized] bool m_Ticking;

		// The state of the named clip; null if there is none.
		public AnimationState this[string name] { get { return State(name); } }

		// Plays the default clip.
		public bool Play()
		{
			if (m_Clip == null) return false;
			return Play(m_Clip.name, PlayMode.StopSameLayer);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = State(animation);
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			if (!isActiveAndEnabled) return false;
			foreach (AnimationState other in States().Values)
				if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer)) other.Rewind();
			state.m_Enabled = true;
			state.m_Time = 0f;
			if (!m_Ticking)
			{
				m_Ticking = true;
				Operations.EachFrame(Tick);
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in States().Values) state.Rewind();
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = State(name);
			return state != null && state.m_Enabled;
		}

		// Whether any clip is playing.
		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in States().Values)
					if (state.m_Enabled) return true;
				return false;
			}
		}

		Dictionary<string, AnimationState> States()
		{
			if (m_States != null) return m_States;
			m_States = new Dictionary<string, AnimationState>();
			if (m_Clip != null) m_States[m_Clip.name] = new AnimationState(m_Clip);
			foreach (AnimationClip clip in m_Clips)
				if (clip != null && !m_States.ContainsKey(clip.name)) m_States[clip.name] = new AnimationState(clip);
			return m_States;
		}

		AnimationState State(string name)
		{
			if (name == null) return null;
			if (States().TryGetValue(name, out AnimationState state)) return state;
			if (m_GameObject == null || !m_GameObject.m_IsPlaceholder) return null;
			AnimationClip blank = new AnimationClip { name = name };
			m_Clips.Add(blank);
			return m_States[name] = new AnimationState(blank);
		}

		bool Tick()
		{
			if (m_Destroyed)
			{
				m_Ticking = false;
				return true;
			}
			if (!isActiveAndEnabled) return false;
			bool any = false;
			foreach (AnimationState state in States().Values)
			{
				if (!state.m_Enabled) continue;
				state.m_Time += Time.deltaTime;
				if (state.m_Time >= state.m_Clip.length) state.Rewind();
				else any = true;
			}
			if (!any) m_Ticking = false;
			return !any;
		}

		internal override void OnBecameActive()
		{
			if (enabled && m_PlayAutomatically) Play();
		}

		internal override void OnBecameInactive() { Stop(); }

		internal override void EnabledChanged(bool nowEnabled)
		{
			if (nowEnabled) OnBecameActive();
			else Stop();
		}
	}

	// A clip's playing state in an Animation component.
	public sealed class AnimationState
	{
		internal readonly AnimationClip m_Clip;
		internal bool m_Enabled;
		internal float m_Time;

		internal AnimationState(AnimationClip clip) { m_Clip = clip; }

		public int layer { get; set; }

		// Seconds into the clip.
		public float time
		{
			get { return m_Time; }
			set { m_Time = value; }
		}

		internal void Rewind()
		{
			m_Enabled = false;
			m_Time = 0f;
		}
	}

	public sealed class AnimationClip : Object
	{
		public AnimationClip() { }

		// Seconds; a blank clip has none.
		public float length { get; internal set; }

		public bool legacy { get; set; }
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}
}
