/*
 * Moves on to the next end-game level, or offers to unlock it when the current level is the last
 * unlocked one.
 */
using GameClient;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public class BtnNextEndGame : MonoBehaviour, IPointerClickHandler {
        public void OnPointerClick(PointerEventData obj)
        {
            // Example with UnlockCount 4 and EndGameCount 10: at index 3 level 4 loads; at 4 the
            // unlock dialog offers level 5; at index 9 nothing happens.
            if (Client.ModEndGame.SelectIndex < Client.ModEndGame.UnlockCount)
            {
                Client.ModEndGame.SelectIndex++;
				Client.ModEndGame.ChangeLevelInfo();
				MainUIController.Instance.Show(MenuType.GamePlay);
			}
			else if (Client.ModEndGame.SelectIndex == Client.ModEndGame.UnlockCount && Client.ModEndGame.SelectIndex < Client.ModEndGame.EndGameCount - 1)
            {
                UIInfo.selectUnlockindex = Client.ModEndGame.SelectIndex + 1;
                UIInfo.UnlockInGame = true;
                MainUIController.Instance.Show(DialogType.UnlockEndGame);
            }
        }
    }
}
