/*
 * Tags updater messages with a fixed prefix and passes them to Unity's Debug log as info, warning
 * or error; exceptions are passed on without the prefix.
 */
using System.Diagnostics;

namespace TorleLia.Update
{
    /// <summary>
    /// 统一的日志
    /// </summary>
    public class UpdaterLog
    {
        /// <summary>
        /// Because of Conditional, calls to Log, including evaluation of their argument, are
        /// compiled only where UPDATER_LOG is defined; the other methods always log.
        /// </summary>
        [Conditional("UPDATER_LOG")]
        public static void Log(object obj)
        {
            UnityEngine.Debug.Log("[UPDATER_LOG] " + obj);
        }

        public static void LogWaring(object obj)
        {
            UnityEngine.Debug.LogWarning("[UPDATER_LOG] " + obj);
        }
        public static void LogError(object obj)
        {
            UnityEngine.Debug.LogError("[UPDATER_LOG] " + obj);

        }

        public static void LogException(System.Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
    }
}
