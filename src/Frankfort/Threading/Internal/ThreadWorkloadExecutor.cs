
namespace Frankfort.Threading.Internal
{
	/// <summary>
	/// Internal delgate declarations for the thread work executors
	/// </summary>
    public delegate void ThreadWorkloadExecutorIndexed<T>(T workload, int workloadIndex);
    /// <summary>
    /// Four forms: with or without the workload index, and with or without an extra argument.
    /// </summary>
    public delegate void ThreadWorkloadExecutor<T>(T workload);
    public delegate void ThreadWorkloadExecutorArgIndexed<T>(T workload, int workloadIndex, object extraArgument);
    public delegate void ThreadWorkloadExecutorArg<T>(T workload, object extraArgument);
}
