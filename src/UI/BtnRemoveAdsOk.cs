/*
 * Buys ad removal with in-game coins. With at least 500000 coins, it deducts them and sets
 * RemoveAds; otherwise it sets a notice text and shows the Notice dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnRemoveAdsOk:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointClick);
		}

		void OnPointClick(GameObject obj)
		{
			if(Client.ModPlayer.CoinNum>=500000)
			{
				Client.ModPlayer.CoinNum-=500000;
				Client.ModAds.RemoveAds = true;
			}
			else
			{
				UIInfo.NoticeStr="铜钱不足哟，独立挑战残局可以获得丰厚的铜钱奖励！";
				MainUIController.Instance.Show(DialogType.Notice);
			}
		}
	}
}
