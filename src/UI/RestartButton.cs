/*
 * Restart ("play again") button: it restarts the current board through ChessBoardManager and logs
 * an analytics event for end-game mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class RestartButton : MonoBehaviour
    {

        void Awake()
        {
            // The handler is added with += in Awake, so it is registered once for the life of the
            // object.
            EventTriggerListener.GetListener(gameObject).onPointerClick += OnPointerClick;
        }
        /// <summary>
        /// 再来一局
        /// </summary>
        /// <param name="obj"></param>
        void OnPointerClick(GameObject obj)
        {
            // The restart runs for every mode. Only ENDGAME logs an event.
            ChessBoardManager.instance.RestartGame();
            switch (GameClient.Client.ModGame.GameMode)
            {
                case GameClient.GAMEMODE.NONE:
                    break;
                case GameClient.GAMEMODE.PLAYER_AI:

                    break;
                case GameClient.GAMEMODE.PLAYER_PALYER:

                    break;
                case GameClient.GAMEMODE.ENDGAME:
                    GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_EG_Restart);
                    break;
                case GameClient.GAMEMODE.ONLINE:

                    break;
                default:
                    break;
            }
        }
    }
}
