/*
 * Checks a Factory of worker threads through its counters: actions go in with TryAddAction, each
 * test polls with WaitFor (every 5 ms, failing after 5 s) until the counters settle, and ends with
 * Retire, which sets the workers to zero and waits for the count to reach it, so no worker
 * outlives its test.
 */
using System;
using System.Diagnostics;
using System.Threading;
using FactoryTest;
using Xunit;

public class FactoryTests
{
	static void WaitFor(Func<bool> condition)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition())
		{
			Assert.True(clock.ElapsedMilliseconds < 5000, "timed out");
			Thread.Sleep(5);
		}
	}

	static void Retire(Factory factory)
	{
		factory.SetWorkers(0);
		WaitFor(() => factory.Workers == 0);
	}

	[Fact]
	public void WorkersRunEachActionAndCountTheOnesThatThrow()
	{
		Factory factory = new Factory(2);
		WaitFor(() => factory.Workers == 2);
		int ran = 0;
		for (int i = 0; i < 20; i++)
			Assert.True(factory.TryAddAction(() => Interlocked.Increment(ref ran)));
		Assert.True(factory.TryAddAction(() => { throw new InvalidOperationException(); }));
		// A worker does not keep the process alive once the program ends.
		bool background = false;
		Assert.True(factory.TryAddAction(() => background = Thread.CurrentThread.IsBackground));

		// The 22 are the 20 counting actions, the one that throws and the background check; the
		// thrower is waited on through ActionExceptions.
		WaitFor(() => factory.ActionEnds + factory.ActionExceptions == 22);
		Assert.True(background);
		Assert.Equal(20, ran);
		Assert.Equal(1, factory.ActionExceptions);
		Assert.Equal(22, factory.Actions);
		Retire(factory);
	}

	[Fact]
	public void WithNoIdleWorkerActionsQueueUpToTheLimitAndTheRestAreRefused()
	{
		Factory factory = new Factory(1) { EnqueueMax = 1 };
		WaitFor(() => factory.Workers == 1);
		Thread.Sleep(100);   // the resize thread ends with a pass over the (empty) queue
		ManualResetEventSlim release = new ManualResetEventSlim();
		int ran = 0;
		// This action holds the only worker until release is set, so the next one must queue
		// (EnqueueMax 1) and the third finds the queue full: one enqueue, and one refusal counted
		// in ActionThrows.
		Assert.True(factory.TryAddAction(() => release.Wait()));
		Assert.True(factory.TryAddAction(() => Interlocked.Increment(ref ran)));
		Assert.False(factory.TryAddAction(() => Interlocked.Increment(ref ran)));
		Assert.Equal(1, factory.ActionEnqueues);
		Assert.Equal(1, factory.ActionThrows);

		// The freed worker takes the queued action.
		release.Set();
		WaitFor(() => factory.ActionEnds == 2);
		Assert.Equal(1, ran);
		Retire(factory);
	}
}
