using UnityEngine;
namespace Update
{
	public class LogManager
	{
		/// <summary>
		/// 输出信息
		/// </summary>
		/// <param name="message">输出消息</param>
		public static void Log(object message)
		{
			// Both methods print nothing unless MGUpdate.Instance.ShowLog is set. The prefix marks
			// lines from the update system.
			if (MGUpdate.Instance.ShowLog)
			{
				Debug.Log("[Update] " + message);
			}
		}
		/// <summary>
		/// 输出错误
		/// </summary>
		/// <param name="message">错误信息</param>

		public static void LogError(object message)
		{
			if (MGUpdate.Instance.ShowLog)
			{
				Debug.LogError("[Update] " + message);
			}
		}
	}
}
