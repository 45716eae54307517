using System;

namespace Frankfort.Threading
{
    /// <summary>
    /// Object interface for thread pool work packages
    /// </summary>
    public interface IThreadWorkerObject
    {
        /// <summary>
        /// One entry point runs the package and the other aborts it.
        /// </summary>
        void ExecuteThreadedWork();
        void AbortThreadedWork();
    }
}
