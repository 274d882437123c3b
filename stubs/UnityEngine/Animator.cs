// Stand-in for the Unity engine: Animator, RuntimeAnimatorController, AnimatorStateInfo and
// StateMachineBehaviour. No controller asset ships, so there is no state machine to run: the
// Animator keeps its parameters (any name that the code sets) and the state it was last told to
// play, and reads them back. A placeholder prefab's Animator has a blank controller that holds one
// blank clip, as every controller of the game's prefabs plays at least one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[SerializeField] RuntimeAnimatorController m_Controller;
		[NonSerialized] readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		[NonSerialized] readonly Dictionary<string, int> m_Integers = new Dictionary<string, int>();
		[NonSerialized] readonly HashSet<string> m_Triggers = new HashSet<string>();
		[NonSerialized] string m_StateName;
		[NonSerialized] int m_StateHash;
		[NonSerialized] int m_StateLayer;
		[NonSerialized] float m_StateTime;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set { m_Controller = value; }
		}

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_StateName = stateName;
			m_StateHash = stateName == null ? 0 : stateName.GetHashCode();
			SetState(layer, normalizedTime);
		}

		public void Play(int stateNameHash)
		{
			m_StateName = null;
			m_StateHash = stateNameHash;
			SetState(-1, float.NegativeInfinity);
		}

		// Layer -1 is the first layer; a time of -infinity leaves the time as it was.
		void SetState(int layer, float normalizedTime)
		{
			m_StateLayer = layer < 0 ? 0 : layer;
			if (!float.IsNegativeInfinity(normalizedTime)) m_StateTime = normalizedTime;
		}

		public void SetTrigger(string name) { m_Triggers.Add(name); }

		public void SetInteger(string name, int value) { m_Integers[name] = value; }

		public void SetFloat(string name, float value) { m_Floats[name] = value; }

		public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float v) ? v : 0f; }

		// The engine's old call: the same as disabling the Animator.
		public void Stop() { enabled = false; }
	}

	public class RuntimeAnimatorController : Object
	{
		AnimationClip[] m_Clips;

		RuntimeAnimatorController() { }

		public AnimationClip[] animationClips
		{
			get
			{
				if (m_Clips == null) m_Clips = new[] { new AnimationClip { name = name } };
				return (AnimationClip[])m_Clips.Clone();
			}
		}
	}

	// The state that an Animator hands to a StateMachineBehaviour.
	public struct AnimatorStateInfo
	{
	}

	// Attached to a state of a controller asset; the engine calls these as the state runs. No
	// controller asset ships, so no state carries one here.
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
