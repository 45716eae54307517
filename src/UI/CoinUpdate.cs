/*
 * Keeps a coin label showing the player's DisplayCoinNum, refreshing it on enable and every frame.
 * It also shows or hides its object when the game mode changes, subscribing to gameModeChange in
 * Awake and unsubscribing in OnDestroy.
 */
using UnityEngine;
using UI;
using UnityEngine.UI;
using GameClient;

namespace UI
{
    public class CoinUpdate : MonoBehaviour
    {
        public Text coinLabel;
        void Awake()
        {
            // Removing the handler first means it is never added twice.
            Client.ModGame.gameModeChange -= SetCoinDisplay;
            Client.ModGame.gameModeChange += SetCoinDisplay;
        }

        void OnDestroy()
        {
            Client.ModGame.gameModeChange -= SetCoinDisplay;
        }

        void OnEnable()
        {
            coinLabel.text = Client.ModPlayer.DisplayCoinNum.ToString();
        }
        // Use this for initialization
        void Start()
        {
        }

        void SetCoinDisplay()
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // stale callback returns before touching gameObject.
            if (this == null)
            {
                return;
            }

            // The object is hidden in PLAYER_PALYER and ONLINE and shown in NONE, PLAYER_AI and
            // ENDGAME; other values leave it as it is.
            switch (Client.ModGame.GameMode)
            {
                case GAMEMODE.NONE:
                    gameObject.SetActive(true);
                    break;
                case GAMEMODE.PLAYER_AI:
                    gameObject.SetActive(true);
                    break;
                case GAMEMODE.PLAYER_PALYER:
                    gameObject.SetActive(false);
                    break;
                case GAMEMODE.ENDGAME:
                    gameObject.SetActive(true);
                    break;
                case GAMEMODE.ONLINE:
                    gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        // Update is called once per frame
        void Update()
        {
            coinLabel.text = Client.ModPlayer.DisplayCoinNum.ToString();
        }
    }
}
