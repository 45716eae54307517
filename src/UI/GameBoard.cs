/*
 * Drives the main game screen: OnEnable picks the title and which control panel (single, endgame
 * or online) to show from the current game mode, ShowManualBoard swaps between the play board and
 * the manual board, and Show and Hide control a full-screen cover image. Other code reaches it
 * through the static instance set in Awake, as BtnManualLeave does.
 */
using UnityEngine;
using UI;
using GameClient;
using UnityEngine.UI;
using DG.Tweening;

namespace UI
{
	public class GameBoard : MonoBehaviour {

		public static GameBoard instance;

		public Text titile;
		public GameObject endGame;
		public GameObject onlineGame;
		public GameObject singleGame;
		public GameObject gameBoard;
		public GameObject manualBoard;
		public GameObject screenObject;

		void Awake (){

			instance = this;
		}
		void OnEnable()
		{
			titile.gameObject.SetActive(true);
			// A mode missing from this switch leaves the title text and panels as they were.
			switch (Client.ModGame.GameMode) {
			case GameClient.GAMEMODE.PLAYER_AI:
				titile.text = "人机对战";
				endGame.SetActive (false);
				onlineGame.SetActive (false);
				singleGame.SetActive (true);
				break;
			case GameClient.GAMEMODE.PLAYER_PALYER:
				titile.text = "人人对战";
				endGame.SetActive (false);
				onlineGame.SetActive (false);
				singleGame.SetActive (true);
				break;
			case GameClient.GAMEMODE.ENDGAME:
				// The endgame title is index, a dot, then the level name; index 3 gives "3."
				// followed by the name.
				titile.text = Client.ModGame.gameInfo.index + "." + Client.ModGame.gameInfo.levelName;
				endGame.SetActive (true);
				onlineGame.SetActive (false);
				singleGame.SetActive (false);

				// Reset here on entering an endgame and again in OnDisable.
				UIInfo.UnlockInGame = false;
				break;
			case GameClient.GAMEMODE.ONLINE:
				titile.text = "联机对战";
				titile.gameObject.SetActive (false);
				endGame.SetActive (false);
				onlineGame.SetActive (true);
				singleGame.SetActive (false);
				break;
			}
			// The cover starts hidden each time the board is enabled; Show brings it back.
			screenObject.SetActive(false);
		}
		void OnDisable()
		{
			UIInfo.UnlockInGame = false;
		}

		public void ShowManualBoard(bool show ){
			if (show) {
				gameBoard.SetActive(false);
				manualBoard.SetActive(true);
				// EndGame is told of the switch in both directions.
				EndGame.instance.ShowManualBoard();
			}
			else{
				gameBoard.SetActive(true);
				manualBoard.SetActive(false);
				EndGame.instance.ShowGameBoard();
			}
		}

		public void Show()
		{
			screenObject.SetActive(true);
			// Fades the cover's Image alpha to 1 over 0.1 s; if alpha is already 1, nothing
			// visible changes.
			screenObject.GetComponent<Image>().DOFade(1, 0.1f).SetAutoKill(true);
		}
		
		public void Hide()
		{
			screenObject.SetActive(false);
		}
	}
}
