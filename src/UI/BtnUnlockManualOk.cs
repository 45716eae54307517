/*
 * Confirms buying the selected end-game level's manual for 3000 coins; on success it marks the
 * manual viewable, tells EndGame, opens the manual board and logs the spend, otherwise it shows a
 * notice dialog.
 */
using GameClient;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public class BtnUnlockManualOk : MonoBehaviour, IPointerClickHandler
    {

        public void OnPointerClick(PointerEventData obj)
        {
            int cost = System.Convert.ToInt32("3000");
            // A player with exactly 3000 coins can buy it and is left with 0.
            if (Client.ModPlayer.CoinNum >= cost)
            {
                Client.ModPlayer.CoinNum -= cost;
                Client.ModEndGame.SetViewManual(Client.ModEndGame.SelectIndex,true);
                EndGame.instance.UnlockMannal();
                GameBoard.instance.ShowManualBoard(true);
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_EG_Unlock_Manual);
                Client.ModPlugin.AnalyticsManager.OnUse(AnalyticsEventId.Use_UnlockManual, cost);
            }
            else
            {
                UIInfo.NoticeStr = "铜钱不足哟，独立挑战残局可以获得丰厚的铜钱奖励！";
                MainUIController.Instance.Show(DialogType.Notice);
            }
        }
    }
}
