// Stand-in for Frankfort Threading's Loom: work dispatched from any thread runs on the main thread in
// the next frame (in the Update of a hidden runner object), and StartSingleThread starts a real
// thread. In the global namespace: GameClient/ModNetWork.cs calls Loom without importing
// Frankfort.Threading.
using System;
using System.Collections.Generic;
using System.Threading;
using Frankfort.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
	static readonly Queue<Action> queue = new Queue<Action>();
	static Loom runner;
	static Thread mainThread;

	// The first call comes from the main thread (the game starts its network threads from the UI),
	// which makes the runner and is remembered as the main thread.
	static void EnsureRunner()
	{
		if (runner != null)
			return;
		mainThread = Thread.CurrentThread;
		GameObject go = new GameObject("[Loom]");
		DontDestroyOnLoad(go);
		runner = go.AddComponent<Loom>();
	}

	// waitForExecution: the calling thread waits until the call has run (at once on the main thread).
	// safeMode: an exception in the call is logged instead of passed on.
	public static void DispatchToMainThread(ThreadDispatchDelegate dispatchCall, bool waitForExecution = false, bool safeMode = true)
	{
		EnsureRunner();
		if (waitForExecution && Thread.CurrentThread == mainThread)
		{
			Run(dispatchCall, safeMode);
			return;
		}
		ManualResetEventSlim done = waitForExecution ? new ManualResetEventSlim() : null;
		lock (queue)
		{
			queue.Enqueue(() =>
			{
				try { Run(dispatchCall, safeMode); }
				finally { if (done != null) done.Set(); }
			});
		}
		if (done != null)
			done.Wait();
	}

	public static Thread StartSingleThread(ThreadStart targetMethod, System.Threading.ThreadPriority priority = System.Threading.ThreadPriority.Normal, bool autoStartThread = true)
	{
		EnsureRunner();
		Thread thread = new Thread(targetMethod) { Priority = priority, IsBackground = true };
		if (autoStartThread)
			thread.Start();
		return thread;
	}

	static void Run(ThreadDispatchDelegate call, bool safeMode)
	{
		if (!safeMode)
		{
			call();
			return;
		}
		try { call(); }
		catch (Exception e) { Debug.LogException(e); }
	}

	// Runs what was queued before this frame; work queued meanwhile waits for the next one.
	void Update()
	{
		Action[] work;
		lock (queue)
		{
			work = queue.ToArray();
			queue.Clear();
		}
		foreach (Action call in work)
			call();
	}
}
