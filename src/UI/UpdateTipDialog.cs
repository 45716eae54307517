/*
 * On each enable, sets the update message and picks the dismiss label: one text while more than
 * one tip remains, another on the last.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class UpdateTipDialog : MonoBehaviour
	{
		public Text tipText;
		public Text noTipText;

		void OnEnable()
		{	
			if(Client.ModGame.UpdateTipTime > 1)
			{
				noTipText.text = "稍后提示";
			}
			else
			{
				noTipText.text = "不再提示";
			}
			tipText.text = "检测到你的游戏版本太低，部分新功能暂不支持该版本，请更新到我们的最新版以获得最佳游戏体验！";
		}
		
	}
}
