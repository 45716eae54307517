/*
 * Handles the Next button on the game-over screen for end-game puzzles: it either moves straight
 * to the next unlocked puzzle or, at the unlock frontier, opens the unlock dialog.
 */
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public class BtnGameOverNext : MonoBehaviour, IPointerClickHandler
    {
        #region Public Methods

        public void OnPointerClick(PointerEventData obj)
        {
            // Indices up to UnlockCount are already playable. For example, with UnlockCount 3 and
            // SelectIndex 2, the index becomes 3, that level is loaded and gameplay is shown.
            if (GameClient.Client.ModEndGame.SelectIndex < GameClient.Client.ModEndGame.UnlockCount)
            {
                GameClient.Client.ModEndGame.SelectIndex++;
                GameClient.Client.ModEndGame.ChangeLevelInfo();
                MainUIController.Instance.Show(MenuType.GamePlay);
                GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_GameOVer_Next);
            }
            else if (GameClient.Client.ModEndGame.SelectIndex == GameClient.Client.ModEndGame.UnlockCount && GameClient.Client.ModEndGame.SelectIndex < GameClient.Client.ModEndGame.EndGameCount - 1)
            {
                // At the frontier, with SelectIndex 3 equal to UnlockCount 3 and EndGameCount 10,
                // the dialog is asked to unlock index 4. The last puzzle, or an index past the
                // frontier, falls through with no action.
                UIInfo.selectUnlockindex = GameClient.Client.ModEndGame.SelectIndex + 1;
                UIInfo.UnlockInGame = true;
                MainUIController.Instance.Show(DialogType.UnlockEndGame);
            }
        }

        #endregion Public Methods
    }
}
