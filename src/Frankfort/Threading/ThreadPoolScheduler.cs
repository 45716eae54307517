/*
 * Event signatures that report either a whole batch of finished worker objects or a single one.
 */
using System;
using UnityEngine;

namespace Frankfort.Threading
{
	/// <summary>
	/// Delegate holder classes
	/// </summary>
	public delegate void ThreadPoolSchedulerEvent(IThreadWorkerObject[] finishedObjects);
	public delegate void ThreadedWorkCompleteEvent(IThreadWorkerObject finishedObject);
}
