/*
 * One row of the end-game level list: SetData shows the level's number and name and applies its
 * status, which decides which of the lock, shield and finish images are visible. A click on a
 * locked row either offers to unlock it or asks for unlocking in order; a click on any other row
 * logs analytics, selects the level and opens the play screen.
 */
using GameClient;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.EventSystems;

namespace UI
{
    public class EndGameItem : EnhancedScrollerCellView, IPointerClickHandler
    {
        public Text numLabel;
        public Text nameLabel;
        public Image lockImage;
        public Image shieldImage;
        public Image finishImage;

        public int itemIndex;
        private bool islock;

        public void SetData(EndingData eData)
        {
            // Labels are one-based: index 0 shows as 1.
            numLabel.text = (eData.index + 1) + ":";
            nameLabel.text = eData.name;
            itemIndex = eData.index;
            ChangeStatu(eData.statu);
        }

        public void ChangeStatu(EndingItemStatu statu)
        {
            switch (statu)
            {
                case EndingItemStatu.Ending_Lock:
                    finishImage.gameObject.SetActive(false);
                    lockImage.gameObject.SetActive(true);
                    shieldImage.gameObject.SetActive(true);
                    // Lock and shield images appear together only on locked rows; the finish image
                    // only on finished ones.
                    islock = true;
                    break;
                case EndingItemStatu.Ending_UnLock:
                    islock = false;
                    finishImage.gameObject.SetActive(false);
                    lockImage.gameObject.SetActive(false);
                    shieldImage.gameObject.SetActive(false);

                    break;
                case EndingItemStatu.Ending_Finish:
                    islock = false;
                    finishImage.gameObject.SetActive(true);
                    lockImage.gameObject.SetActive(false);
                    shieldImage.gameObject.SetActive(false);
                    break;
                default:
                    Debug.LogError("残局数据状态不明确");
                    break;

            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (islock)
            {
                // Only the row one past UnlockCount can be bought: with UnlockCount 4, row 5 opens
                // the unlock dialog and row 7 shows the in-order notice.
                if (itemIndex == Client.ModEndGame.UnlockCount + 1)
                {
                    UIInfo.selectUnlockindex = itemIndex;
                    MainUIController.Instance.Show(DialogType.UnlockEndGame);
                }
                else
                {
                    UIInfo.NoticeStr = "请按顺序解锁!";
                    MainUIController.Instance.Show(DialogType.Notice);
                }
                return;
            }
            if(Client.ModEndGame.GetEndGameIndexStatu(itemIndex) == EndingItemStatu.Ending_Finish)
            {
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_EG_Play_Finish);
            }
            else
            {
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_EG_Play_Unlock);
            }
            // Mode, selected index and level info are all set before the play screen is shown.
            Client.ModGame.GameMode = GAMEMODE.ENDGAME;
            Client.ModEndGame.SelectIndex = itemIndex;
            Client.ModEndGame.ChangeLevelInfo();
            MainUIController.Instance.Show(MenuType.GamePlay);
		}
    }
}
