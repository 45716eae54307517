/*
 * Sets the confirmation label once in Start by formatting the number 500000 into it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class RemoveAdsDialog : MonoBehaviour
	{
		public Text tipLabel;

		void Start ()
		{
			string str = string.Format("是否花费{0}铜钱移除广告?", 500000);
			tipLabel.text = str;
		}
	}
}
