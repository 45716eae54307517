/*
 * Handles the unlock button for end-game levels. A click registered in Start charges the unlock
 * cost for UIInfo.selectUnlockindex if enough coins are held, then advances the unlock counter and
 * records analytics; otherwise it shows a notice.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class BtnUnlockEndGame : MonoBehaviour {
		// Use this for initialization
		void Start () {
		   EventTriggerListener.GetListener(this.gameObject).onPointerClick = new EventTriggerListener.UIDelegate(this.OnPointerClick);
		}
	

		void OnPointerClick(GameObject obj)
		{
			int cost = Client.ModEndGame.CalculateUnlockCost(UIInfo.selectUnlockindex); 
			if(Client.ModPlayer.CoinNum >= cost)
			{
				Client.ModPlayer.CoinNum -= cost;
				// Unlocking stops at index EndGameCount - 1, and the newly unlocked index also
				// becomes the selected one.
				if(Client.ModEndGame.UnlockCount < Client.ModEndGame.EndGameCount - 1)
				{
				   Client.ModEndGame.UnlockCount ++;
				   Client.ModEndGame.SelectIndex = Client.ModEndGame.UnlockCount;
                   Client.ModEndGame.SetEndGameIndexStatu(Client.ModEndGame.UnlockCount,EndingItemStatu.Ending_UnLock);
				   // Coming from play, the level info is switched and the play screen is shown
				   // again; otherwise only the list is reloaded to show the new state.
				   if(UIInfo.UnlockInGame)
				   {
					   Client.ModEndGame.ChangeLevelInfo();
					   MainUIController.Instance.Show(MenuType.GamePlay);
				   }
				   else
				   {
					  EndGameListController.instance.ReloadData();
				   }
				}
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_EG_ULS);
				Client.ModPlugin.AnalyticsManager.OnUse(AnalyticsEventId.Use_UnlockLevels,cost);
			}
			else
			{
				UIInfo.NoticeStr = "铜钱不足哟，独立挑战残局可以获得丰厚的铜钱奖励！";
				MainUIController.Instance.Show(DialogType.Notice);
			}
		}
	}

}
