using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Utility.CommonTool
{
    /// <summary>
    /// Runs coroutines for code that has no behaviour of its own, on one object kept across scene
    /// loads (made by Initialization). Each started coroutine gets an id for Stop, Pause and Resume.
    /// </summary>
    public static class CoroutineManager
    {
        private class Task
        {
            public Coroutine coroutine;
            public bool paused;
        }

        private class Runner : MonoBehaviour
        {
        }

        private static Runner m_runner;
        private static readonly Dictionary<int, Task> m_tasks = new Dictionary<int, Task>();
        private static int m_lastID;

        public static void Initialization()
        {
            if (m_runner != null)
                return;
            GameObject go = new GameObject("CoroutineManager");
            UnityEngine.Object.DontDestroyOnLoad(go);
            m_runner = go.AddComponent<Runner>();
        }

        public static int StartCoroutine<T1, T2>(Func<T1, T2, IEnumerator> routine, T1 arg1, T2 arg2)
        {
            return Start(routine(arg1, arg2));
        }

        public static int StartCoroutine<T1, T2, T3, T4>(Func<T1, T2, T3, T4, IEnumerator> routine, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            return Start(routine(arg1, arg2, arg3, arg4));
        }

        /// <summary>
        /// Stops the coroutine; an id that has finished or was stopped is passed over.
        /// </summary>
        public static void Stop(int id)
        {
            Task task;
            if (m_tasks.TryGetValue(id, out task))
            {
                m_tasks.Remove(id);
                if (task.coroutine != null)
                    m_runner.StopCoroutine(task.coroutine);
            }
        }

        /// <summary>
        /// The coroutine stays at its current step until Resume.
        /// </summary>
        public static void Pause(int id)
        {
            Task task;
            if (m_tasks.TryGetValue(id, out task))
                task.paused = true;
        }

        public static void Resume(int id)
        {
            Task task;
            if (m_tasks.TryGetValue(id, out task))
                task.paused = false;
        }

        private static int Start(IEnumerator routine)
        {
            int id = ++m_lastID;
            Task task = new Task();
            m_tasks.Add(id, task);
            task.coroutine = m_runner.StartCoroutine(Run(id, task, routine));
            return id;
        }

        private static IEnumerator Run(int id, Task task, IEnumerator routine)
        {
            while (true)
            {
                while (task.paused)
                    yield return null;
                if (!routine.MoveNext())
                    break;
                yield return routine.Current;
            }
            m_tasks.Remove(id);
        }
    }
}
