
/*
 * Callback signatures for a finished workload array and for a finished index range.
 */
namespace Frankfort.Threading
{
    public delegate void MultithreadedWorkloadComplete<T>(T[] workLoad);
    public delegate void MultithreadedWorkloadPackageComplete<T>(T[] workLoad, int firstIndex, int lastIndex);
}
