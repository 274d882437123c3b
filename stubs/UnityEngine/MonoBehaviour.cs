// Stand-in for the Unity engine: MonoBehaviour. Turns the life cycle into the messages that scripts
// declare (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, ...), and runs their
// coroutines and invokes on the player loop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken;
		[NonSerialized] internal bool m_Started;
		[NonSerialized] internal bool m_OnEnableSent;

		internal override void OnBecameActive()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				PlayerLoop.Register(this);
				Messages.Call(this, "Awake");
				if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
			}
			if (enabled && !m_OnEnableSent)
			{
				m_OnEnableSent = true;
				Messages.Call(this, "OnEnable");
			}
		}

		internal override void OnBecameInactive()
		{
			SendOnDisable();
			StopAllCoroutines();
		}

		internal override void EnabledChanged(bool nowEnabled)
		{
			if (nowEnabled) OnBecameActive();
			else SendOnDisable();
		}

		void SendOnDisable()
		{
			if (!m_OnEnableSent) return;
			m_OnEnableSent = false;
			Messages.Call(this, "OnDisable");
		}

		internal override void Dispose()
		{
			if (m_Destroyed) return;
			StopAllCoroutines();
			CancelInvoke();
			if (m_Awoken) Messages.Call(this, "OnDestroy");
			PlayerLoop.Unregister(this);
			m_Destroyed = true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Messages.Invoke(this, methodName, value, true) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			// Unity logs an error that the game object is inactive before it starts a coroutine by
			// name, as the IEnumerator overload here does; this stub returns null without a
			// message, and only after it has invoked the method.
			if (!m_GameObject.activeInHierarchy) return null;
			return Coroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.m_Routine == routine); }

		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }

		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.m_MethodName == methodName); }

		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Invokes.Cancel(this, null); }

		public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }

		public bool IsInvoking() { return Invokes.IsInvoking(this, null); }

		public bool IsInvoking(string methodName) { return Invokes.IsInvoking(this, methodName); }
	}
}
