/*
 * Click handler that leaves the current game: it picks the menu to return to from the game mode,
 * then clears the mode to NONE.
 */
using GameClient;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class BackHomeButton : MonoBehaviour, IPointerClickHandler
    {
        // Use this for initialization
        void Start()
        {

        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Only ENDGAME returns to the EndGame menu; every other mode, NONE included, goes back
            // to Main.
            switch(Client.ModGame.GameMode)
            {
                case GAMEMODE.ENDGAME:
                    MainUIController.Instance.Show(MenuType.EndGame);
                    break;
                case GAMEMODE.ONLINE:
                    MainUIController.Instance.Show(MenuType.Main);
                    break;
                case GAMEMODE.PLAYER_AI:
                case GAMEMODE.PLAYER_PALYER:
                    MainUIController.Instance.Show(MenuType.Main);
                    break;
                default:
                    MainUIController.Instance.Show(MenuType.Main);
                    break;
            }
            // The reset comes after the switch because the switch reads the mode being cleared.
            Client.ModGame.GameMode = GAMEMODE.NONE;
        }
    }
}
