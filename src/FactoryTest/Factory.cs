/*
 * Runs actions on a pool of background worker threads. TryAddAction hands an action to an idle
 * worker, queues it up to EnqueueMax, or rejects it. A worker that finishes puts itself back in
 * the idle queue and drains queued actions through DequeueTask. SetWorkers grows or shrinks the
 * pool on its own thread, and six counters record how many actions were offered, queued, started,
 * ended, threw or were rejected.
 */
using System;
using System.Threading;
namespace FactoryTest
{
    public class Factory
    {
        ConcurrentQueue<Worker> m_queueWorker = new ConcurrentQueue<Worker>();
        ConcurrentQueue<Action> m_queueAction = new ConcurrentQueue<Action>();
        public ushort EnqueueMax = ushort.MaxValue;

        public Factory(ushort workers)
        {
            // SetWorkers works on another thread, so workers may not exist yet when the
            // constructor returns; actions added that early are queued.
            SetWorkers(workers);
        }

        private long m_actions;
        private long m_actionThrows;
        private long m_actionEnqueues;
        private long m_actionStarts;
        private long m_actionExceptions;
        private long m_actionEnds;

        public Int64 Actions
        {
            get { return this.m_actions; }
        }
        public Int64 ActionThrows
        {
            get { return this.m_actionThrows; }
        }
        public Int64 ActionEnqueues
        {
            get { return this.m_actionEnqueues; }
        }
        public Int64 ActionStarts
        {
            get { return this.m_actionStarts; }
        }
        public Int64 ActionExceptions
        {
            get { return this.m_actionExceptions; }
        }
        public Int64 ActionEnds
        {
            get { return this.m_actionEnds; }
        }

        public ushort Workers
        {
            get;
            private set;
        }

        public void SetWorkers(ushort count)
        {
            new Thread(() =>
            {
                // Locking the worker queue object serializes resizes; it is not the lock the queue
                // takes internally.
                lock (m_queueWorker)
                {
                    // Computed in int. Asking for 2 with 5 running gives -3, so the add loop is
                    // skipped and the remove loop runs three times.
                    var workers = count - Workers;
                    for (var i = 0; i < workers; i++)
                    {
                        m_queueWorker.Enqueue(new Worker());
                        Workers++;
                    }

                    Worker worker = null;
                    for (var i = 0; i > workers; i--)
                    {
                        // Spins until a busy worker returns, since only idle workers can be fired.
                        while (!m_queueWorker.TryDequeue(out worker)) { }
                        worker.Fire();
                        Workers--;
                    }

                    // Lets newly added workers take actions queued while none were idle.
                    DequeueTask();
                }
            }).Start();
        }

        public bool TryAddAction(Action action)
        {
            Interlocked.Increment(ref m_actions);
            if (TryAction(action))
            {
                return true;
            }
            else if (TryEnqueue(action))
            {
                Interlocked.Increment(ref m_actionEnqueues);
                DequeueTask();
                return true;
            }

            // Reached only when no worker is idle and the queue already holds EnqueueMax actions.
            Interlocked.Increment(ref m_actionThrows);
            return false;
        }

        private bool TryAction(Action action)
        {
            Worker worker;
            if (!m_queueWorker.TryDequeue(out worker))
            {
                return false;
            }

            Interlocked.Increment(ref m_actionStarts);
            // The wrapper counts the outcome and swallows exceptions so the worker survives. It
            // then returns the worker to the idle queue before draining queued actions.
            worker.Task(() =>
            {
                try
                {
                    action();
                    Interlocked.Increment(ref m_actionEnds);
                }
                catch (Exception)
                {
                    Interlocked.Increment(ref m_actionExceptions);
                }

                m_queueWorker.Enqueue(worker);
                DequeueTask();
            });
            return true;
        }

        private bool TryEnqueue(Action action)
        {
            if (m_queueAction.Count >= EnqueueMax)
            {
                return false;
            }

            m_queueAction.Enqueue(action);
            return true;
        }

        private void DequeueTask()
        {
            Action action;
            // Goes on while a worker is idle, so an action put back just as a worker returned (and
            // found the queue empty) is taken again.
            while (m_queueWorker.Count > 0 && m_queueAction.TryDequeue(out action))
            {
                if (!TryAction(action))
                {
                    m_queueAction.Enqueue(action);
                }
            }
        }

        /// <summary>
        /// Owns one background thread that waits on an AutoResetEvent and runs the task set last. A
        /// worker gets a task only while it is out of the idle queue, so it runs one task at a
        /// time.
        /// </summary>
        private class Worker
        {
            Thread m_thread;
            AutoResetEvent m_onTaskEvent = new AutoResetEvent(false);
            Action m_task;
            bool m_fired;

            public Worker()
            {
                m_thread = new Thread(Excute) { IsBackground = true };
                m_thread.Start();
            }


            void Excute()
            {
                Action action = null;
                while (!m_fired)
                {
                    m_onTaskEvent.WaitOne();
                    action = m_task;
                    action();
                }
            }

            public void Task(Action action)
            {
                m_task = action;
                m_onTaskEvent.Set();
            }

            public void Fire()
            {
                // The loop checks m_fired after this task runs, so the thread exits and Join
                // returns.
                Task(() => { m_fired = true; });
                m_thread.Join();
            }
        }
    }
}
