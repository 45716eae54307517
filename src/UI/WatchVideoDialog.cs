/*
 * Sets its prompt text each time the dialog is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class WatchVideoDialog : MonoBehaviour
	{
		public Text tip;

		void OnEnable()
		{
			tip.text = "确定观看视频领取1000个铜钱奖励?";
		}
	}
}
