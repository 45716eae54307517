/*
 * Polls every frame for the Escape key and acts according to the UI state. If a dialog is open, it
 * closes it, and in online mode also backs out to the main menu. Otherwise, local games open the
 * pause dialog and online play returns to the main menu. With no game mode, it leaves the endgame
 * or AI board, or asks to exit.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
    public class EscapeInputCrl : MonoBehaviour
    {
        GameObject mainGameObject;
        GameObject endGameObject;

        void Update()
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                OnEscapeKeyDown();
            }
        }

        void OnEscapeKeyDown()
        {
            // The dialog check comes first, so Escape closes an open dialog instead of stacking a
            // pause dialog on top of it.
            if (MainUIController.Instance.CurrentDialogType  != DialogType.None)
            {
                if (Client.ModGame.GameMode == GAMEMODE.ONLINE)
                {
                    MainUIController.Instance.CloseDialogButton();
                    MainUIController.Instance.MenuBackButton();
                    MainUIController.Instance.Show(MenuType.Main);
                }
                else
                {
                    MainUIController.Instance.CloseDialogButton();
                }
            }
            else
            {
                switch (Client.ModGame.GameMode)
                {
                    case GAMEMODE.NONE:
                        // GameObject.Find matches only active objects, so this checks which board
                        // is currently shown. The endgame board takes priority over the AI board.
                        GameObject EndgameBoard = GameObject.Find("EndgameBoard");
                        if (EndgameBoard)
                        {
                            MainUIController.Instance.Show(MenuType.Main);
                            // Breaking here leaves the switch, so the exit prompt below appears
                            // only when neither board is found.
                            break;
                        }
                        GameObject PlayerToAi = GameObject.Find("PlayerToAi");
                        if (PlayerToAi)
                        {
                            MainMenuBoard.instance.ShowMainMenu();
                            break;
                        }
                        MainUIController.Instance.Show(DialogType.ExitGame);
                    break;
                    // All three local modes share the same response.
                    case global::GameClient.GAMEMODE.PLAYER_AI:
                        MainUIController.Instance.Show(DialogType.Pause);
                    break;
                    case global::GameClient.GAMEMODE.PLAYER_PALYER:
                        MainUIController.Instance.Show(DialogType.Pause);
                    break;
                    case global::GameClient.GAMEMODE.ENDGAME:
                        MainUIController.Instance.Show(DialogType.Pause);
                    break;
                    case global::GameClient.GAMEMODE.ONLINE:
                        MainUIController.Instance.MenuBackButton();
                        MainUIController.Instance.Show(MenuType.Main);
                    break;
                }
            }
        }
    }
}
